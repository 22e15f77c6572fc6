/// <summary>
/// Marked serializable so its one field, country, can be stored or parsed.
/// </summary>
[System.Serializable]
public class UrlConfig
{
    public string country;
}
