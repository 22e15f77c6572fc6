/// <summary>
/// A card from its byte: the high four bits hold the suit (1 to 4), the low four bits the rank
/// (2 to 14, the ace high). 0 is a card whose face is not known.
/// </summary>
public class Poker
{
    public enum Suit
    {
        Unknown = 0,
        Diamond = 1,
        Club = 2,
        Heart = 3,
        Spade = 4,
    }

    public enum Rank
    {
        Unknown = 0,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9,
        Ten = 10,
        Jack = 11,
        Queen = 12,
        King = 13,
        Ace = 14,
    }

    public Suit Suitv;
    public Rank Rankv;

    public Poker(byte p)
    {
        int suit = p >> 4;
        int rank = p & 0x0F;
        if (suit >= 1 && suit <= 4 && rank >= 2 && rank <= 14)
        {
            Suitv = (Suit)suit;
            Rankv = (Rank)rank;
        }
    }

    public static string PokerPictureName(Poker poker)
    {
        if (poker.Suitv == Suit.Unknown || poker.Rankv == Rank.Unknown)
        {
            return "poker_back";
        }
        return "poker_" + (int)poker.Suitv + "_" + (int)poker.Rankv;
    }
}
