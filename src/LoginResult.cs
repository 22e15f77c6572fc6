/// <summary>
/// Plain data holder for a login response: user id, token, game server address and port as strings,
/// and fb_login_award.
/// </summary>
public class LoginResult
{
    public string uid;
    public string token;
    public string game_server_ip;
    public string game_server_port;
    public string fb_login_award;
}
