/*
 * Collects the known cards through AddPokers and recomputes the best hand after every addition, so
 * the type and value grow as cards are dealt. Calculate counts the cards per rank and per suit. It
 * then tests the hand types from the strongest down and stops at the first that fits. Helper
 * methods find straights, exact-count ranks and kickers, and SetResult packs the type order and
 * the deciding ranks into Value, four bits each. Reset empties the cards before the next hand.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps my hand cards and the board cards of the hand in play and finds the best five-card hand
/// among them: its type (0 for a high card) and a value that orders hands, ties being equal.
/// </summary>
public class PokerTypeCalculate : Singleton<PokerTypeCalculate>
{
    /// <summary>
    /// Grows across calls until Reset; cards with an unknown suit or rank are never stored.
    /// </summary>
    private List<Poker> pokers = new List<Poker>();

    public Config.PokerType PokerType { get; private set; }

    /// <summary>The type in the bits from 20 up, then the ranks that decide between hands of that type.</summary>
    public int Value { get; private set; }

    public void Reset()
    {
        pokers.Clear();
        PokerType = 0;
        Value = 0;
    }

    public void AddPokers(List<Poker> pokers)
    {
        foreach (Poker p in pokers)
        {
            if (p.Suitv != Poker.Suit.Unknown && p.Rankv != Poker.Rank.Unknown)
            {
                this.pokers.Add(p);
            }
        }
        Calculate();
    }

    private void Calculate()
    {
        // Indexed by the rank itself (2 to 14) and the suit itself (1 to 4); the lower slots stay
        // zero.
        int[] rankCounts = new int[15];
        int[] suitCounts = new int[5];
        foreach (Poker p in pokers)
        {
            rankCounts[(int)p.Rankv]++;
            suitCounts[(int)p.Suitv]++;
        }

        int flushSuit = 0;
        // Seven cards can give only one suit five or more, so at most one suit qualifies.
        for (int s = 1; s <= 4; s++)
        {
            if (suitCounts[s] >= 5)
            {
                flushSuit = s;
            }
        }
        if (flushSuit != 0)
        {
            int[] flushRanks = new int[15];
            foreach (Poker p in pokers)
            {
                if ((int)p.Suitv == flushSuit)
                {
                    flushRanks[(int)p.Rankv]++;
                }
            }
            // The straight-flush test counts only the flush suit's ranks, so a straight and a
            // flush built from different cards are not taken for one.
            int straightFlushTop = StraightTop(flushRanks);
            if (straightFlushTop == 14)
            {
                SetResult(Config.PokerType.kPokerTypeRoyalFlush, 9, 14);
                return;
            }
            if (straightFlushTop != 0)
            {
                SetResult(Config.PokerType.kPokerTypeStraightFlush, 8, straightFlushTop);
                return;
            }
        }

        // Each list holds ranks with exactly that many cards, highest first; a quad rank therefore
        // never appears among the trips or pairs.
        List<int> quads = Ranks(rankCounts, 4);
        List<int> trips = Ranks(rankCounts, 3);
        List<int> pairs = Ranks(rankCounts, 2);
        if (quads.Count > 0)
        {
            SetResult(Config.PokerType.kPokerTypeFourOfKind, 7, quads[0], Kickers(rankCounts, 1, quads[0]));
            return;
        }
        // A full house needs a second trips or a pair. With trips 9 and 5 and a pair of 7s, the
        // pair part is max(5, 7) = 7.
        if (trips.Count > 0 && (trips.Count > 1 || pairs.Count > 0))
        {
            int pair = trips.Count > 1 ? trips[1] : 0;
            if (pairs.Count > 0 && pairs[0] > pair)
            {
                pair = pairs[0];
            }
            SetResult(Config.PokerType.kPokerTypeFullHouse, 6, trips[0], pair);
            return;
        }
        if (flushSuit != 0)
        {
            List<int> ranks = new List<int>();
            // Walks the ranks from the ace down and stops adding at five, so the flush keeps its
            // five highest cards of that suit.
            for (int r = 14; r >= 2; r--)
            {
                foreach (Poker p in pokers)
                {
                    if ((int)p.Suitv == flushSuit && (int)p.Rankv == r && ranks.Count < 5)
                    {
                        ranks.Add(r);
                    }
                }
            }
            SetResult(Config.PokerType.kPokerTypeFlush, 5, ranks.ToArray());
            return;
        }
        int straightTop = StraightTop(rankCounts);
        if (straightTop != 0)
        {
            SetResult(Config.PokerType.kPokerTypeStraight, 4, straightTop);
            return;
        }
        if (trips.Count > 0)
        {
            SetResult(Config.PokerType.kPokerTypeThreeOfKind, 3, trips[0], Kickers(rankCounts, 2, trips[0]));
            return;
        }
        if (pairs.Count > 1)
        {
            // With three pairs the third pair's rank is still a card outside the two used pairs,
            // so it can be the kicker.
            SetResult(Config.PokerType.kPokerTypeTwoPair, 2, pairs[0], pairs[1], Kickers(rankCounts, 1, pairs[0], pairs[1]));
            return;
        }
        if (pairs.Count > 0)
        {
            SetResult(Config.PokerType.kPokerTypeOnePair, 1, pairs[0], Kickers(rankCounts, 3, pairs[0]));
            return;
        }
        // With fewer than five cards, say two hole cards, Kickers returns fewer ranks and
        // SetResult pads the rest with zeros.
        SetResult(0, 0, Kickers(rankCounts, 5));
    }

    /// <summary>The top rank of the highest five ranks in a row, the ace also below the two; 0 if none.</summary>
    private static int StraightTop(int[] rankCounts)
    {
        // Tops below 5 are not tried, so the lowest straight is the one ending at 5.
        for (int top = 14; top >= 5; top--)
        {
            int r = top;
            // Walks down from top while each rank is held, reading rank 1 as the ace. For
            // A-2-3-4-5 with top 5, r runs 5, 4, 3, 2 and then 1, which reads the ace at index 14,
            // and stops at 0 = top - 5.
            while (r > top - 5 && rankCounts[r == 1 ? 14 : r] > 0)
            {
                r--;
            }
            if (r == top - 5)
            {
                return top;
            }
        }
        return 0;
    }

    private static List<int> Ranks(int[] rankCounts, int count)
    {
        List<int> ranks = new List<int>();
        for (int r = 14; r >= 2; r--)
        {
            if (rankCounts[r] == count)
            {
                ranks.Add(r);
            }
        }
        return ranks;
    }

    /// <summary>
    /// Takes up to count distinct ranks, highest first, skipping the ranks in used; it may return
    /// fewer when too few ranks are held.
    /// </summary>
    private static int[] Kickers(int[] rankCounts, int count, params int[] used)
    {
        List<int> kickers = new List<int>();
        for (int r = 14; r >= 2 && kickers.Count < count; r--)
        {
            if (rankCounts[r] > 0 && System.Array.IndexOf(used, r) < 0)
            {
                kickers.Add(r);
            }
        }
        return kickers.ToArray();
    }

    private void SetResult(Config.PokerType type, int order, params object[] ranks)
    {
        // The order is the type's strength and ends up in the top bits once the ranks are shifted
        // in below it.
        int value = order;
        int n = 0;
        foreach (object o in ranks)
        {
            // Each argument is either a single boxed rank or an int[] of them, as Kickers and the
            // flush list give. Either way the ranks join in order, each taking four bits.
            int[] list = o as int[] ?? new int[] { (int)o };
            foreach (int r in list)
            {
                value = (value << 4) | r;
                n++;
            }
        }
        // Pads to five rank slots, so every value has the same width and the order sits at bit 20.
        // A pair of kings with A, Q, 9 gives 0x1DEC9, shifted once to 0x1DEC90.
        for (; n < 5; n++)
        {
            value <<= 4;
        }
        PokerType = type;
        Value = value;
    }
}
