/// <summary>
/// Payment method choices; the first member, with value 0, is the default.
/// </summary>
public enum PayMethod
{
    fortumo = 0,
    paypal = 1,
}
