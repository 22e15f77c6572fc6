/// <summary>
/// Holds one weekly championship result as string properties over private fields, with no parsing,
/// checks or defaults, so unset values stay null. Its members are those of ChampionshipListWinner
/// without gender, but the two are unrelated types, so data must be copied field by field to move
/// between them. Numbers such as bonus, game_players and ranking are text, and callers must parse
/// them before comparing or adding.
/// </summary>
public class WeeklyChampionshipListData
{
    private string _bonus;

    public string bonus
    {
        get { return _bonus; }
        set { _bonus = value; }
    }
    private string _game_players;

    public string game_players
    {
        get { return _game_players; }
        set { _game_players = value; }
    }
    private string _game_time;

    public string game_time
    {
        get { return _game_time; }
        set { _game_time = value; }
    }
    private string _game_type;

    public string game_type
    {
        get { return _game_type; }
        set { _game_type = value; }
    }
    private string _id;

    public string id
    {
        get { return _id; }
        set { _id = value; }
    }
    private string _nickname;

    public string nickname
    {
        get { return _nickname; }
        set { _nickname = value; }
    }
    private string _ranking;

    public string ranking
    {
        get { return _ranking; }
        set { _ranking = value; }
    }
    private string _uid;

    public string uid
    {
        get { return _uid; }
        set { _uid = value; }
    }
    private string _username;

    public string username
    {
        get { return _username; }
        set { _username = value; }
    }
    /// <summary>
    /// game_timestamp is independent of game_time; setting one leaves the other unchanged.
    /// </summary>
    private string _game_timestamp;

    public string game_timestamp
    {
        get { return _game_timestamp; }
        set { _game_timestamp = value; }
    }
    private string _utype;

    public string utype
    {
        get { return _utype; }
        set { _utype = value; }
    }
}
