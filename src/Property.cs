/// <summary>A value held by reference, read and written through Value.</summary>
public class Property<T>
{
    public T Value;
}
