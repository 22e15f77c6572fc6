public static class ChampionshipCode
{
    private const ushort C2S_LAST_CHAMPIONSHIP_WINNER = 0x7150;

    /// <summary>
    /// The winners of the last championships, whose seats the room marks.
    /// </summary>
    public static Packet LastChampionshipWinnerPlayer()
    {
        return Packet.Create(C2S_LAST_CHAMPIONSHIP_WINNER, new ByteBuffer());
    }
}
