/*
 * kChips is the room state byte of a hand in play (RoomDataCenter.state 1).
 */
public enum GameState
{
    NoStart = 0,
    kChips = 1,
    Playing = 2,
    CompareCard = 3,
    Over = 4,
}
