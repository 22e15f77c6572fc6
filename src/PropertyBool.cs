/// <summary>A bool held by reference, e.g. whether an item is selected.</summary>
public class PropertyBool : Property<bool>
{
}
