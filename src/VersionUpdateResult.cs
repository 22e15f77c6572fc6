/// <summary>
/// Version update data with public fields; as a struct it is copied on assignment.
/// </summary>
public struct VersionUpdateResult
{
    public int VersionCode;
    public string VersionName;
    public string Url;
    public string Desc;
}
