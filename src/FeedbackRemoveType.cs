/// <summary>
/// Has one member, RemoveInputField, which is 0 and so the enum's default value.
/// </summary>
public enum FeedbackRemoveType
{
    RemoveInputField,
}
