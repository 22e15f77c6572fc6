/*
 * Kinds of chat message: phrase, emoji, interactive emoticon or game.
 */
namespace Config
{
    public enum ChatType
    {
        kChatTypePhrase = 0,
        kChatTypeEmoj = 1,
        kChatTypeInteractiveEmoticons = 2,
        kChatTypeGame = 3,
    }
}
