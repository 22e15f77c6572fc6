/// <summary>
/// Names the two kinds of loading: room and competition.
/// </summary>
public enum LoadingType
{
    Room,
    Competition,
}
