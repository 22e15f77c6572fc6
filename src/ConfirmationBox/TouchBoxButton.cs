namespace ConfirmationBox
{
    /// <summary>Called when a button of a confirm box is pressed; tag names the box.</summary>
    public delegate void TouchBoxButton(string tag, ButtonIndex index);
}
