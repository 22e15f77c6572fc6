/*
 * Tabs of the chat view: quick words, expressions, chat and game messages.
 */
namespace Config
{
    public enum ChatViewType
    {
        quickWord = 0,
        expression = 1,
        chatMsg = 2,
        gameMsg = 3,
    }
}
