/*
 * The action byte of the action-board packets: the types below 5 are the local player's turn.
 */
namespace Config
{
    public enum BoardActionType
    {
        kBoardActionTypeCheck = 1,
        kBoardActionTypeCall = 2,
        kBoardActionTypeFold = 3,
        kBoardActionTypeAllin = 4,
        kBoardActionTypeWaitCall = 5,
        kBoardActionTypeWait = 6,
        kBoardActionTypeNull = 7,
    }
}
