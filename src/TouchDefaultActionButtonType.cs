/// <summary>
/// Default action button kinds, numbered 0 to 4; check is the default at 0.
/// </summary>
public enum TouchDefaultActionButtonType
{
    kTouchDefaultActionButtonTypeCheck = 0,
    kTouchDefaultActionButtonTypeFold = 1,
    kTouchDefaultActionButtonTypeCall = 2,
    kTouchDefaultActionButtonTypeCallAny = 3,
    kTouchDefaultActionButtonTypeCheckOrFold = 4,
}
