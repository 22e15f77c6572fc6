/// <summary>
/// A plain result holder: return code and message, uid, token and error code.
/// </summary>
public class ChangeUUIDResult
{
    public string returnNo;
    public string returnMsg;
    public string uid;
    public string token;
    public int errorCode;
}
