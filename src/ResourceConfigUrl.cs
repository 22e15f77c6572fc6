/// <summary>
/// A serializable class with no fields or members.
/// </summary>
[System.Serializable]
public class ResourceConfigUrl
{
}
