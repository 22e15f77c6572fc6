/// <summary>
/// Holds a UUID check reply: return number, message, user id and error code.
/// </summary>
public class CheckUUIDResult
{
    public string returnNo;
    public string returnMsg;
    public string uid;
    public int errorCode;
}
