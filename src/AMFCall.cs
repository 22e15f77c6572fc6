/// <summary>
/// An empty, serializable class with no members of its own.
/// </summary>
[System.Serializable]
public class AMFCall
{
}
