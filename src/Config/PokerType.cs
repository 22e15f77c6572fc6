/*
 * Poker hand ranks from royal flush at 1 down to one pair at 9, so a smaller value is a stronger
 * hand.
 */
namespace Config
{
    public enum PokerType
    {
        kPokerTypeRoyalFlush = 1,
        kPokerTypeStraightFlush = 2,
        kPokerTypeFourOfKind = 3,
        kPokerTypeFullHouse = 4,
        kPokerTypeFlush = 5,
        kPokerTypeStraight = 6,
        kPokerTypeThreeOfKind = 7,
        kPokerTypeTwoPair = 8,
        kPokerTypeOnePair = 9,
    }
}
