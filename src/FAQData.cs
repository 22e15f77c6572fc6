/// <summary>
/// One FAQ entry: its number, title and body text.
/// </summary>
public class FAQData
{
    public byte id;
    public string title;
    public string context;
}
