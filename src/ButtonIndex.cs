/// <summary>The button of a confirm box that was pressed.</summary>
public enum ButtonIndex
{
    Left,
    Right,
}
