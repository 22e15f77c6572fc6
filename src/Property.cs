/// <summary>
/// A room state value kept by RoomDataCenter; its readers take and set it through Value.
/// </summary>
public class Property<T>
{
    public T Value;

    public Property()
    {
    }

    public Property(T value)
    {
        Value = value;
    }
}
