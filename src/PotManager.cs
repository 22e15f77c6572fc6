/*
 * Holds the values of the main pot and side pots at the end of a hand; Clear sets the list back to
 * null.
 */
using System.Collections.Generic;

/// <summary>
/// 一手牌结束时各个底池的值（主池和边池）
/// </summary>
public class PotManager : Singleton<PotManager>
{
    public List<ulong> PotValueDatas;

    public void Clear()
    {
        PotValueDatas = null;
    }
}
