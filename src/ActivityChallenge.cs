/*
 * Holds one challenge's info and its index, on top of ActivityBase.
 */
using Model;

class ActivityChallenge : ActivityBase
{
    public ChallengeData.ChallengeInfo info;
    public int index;
}
