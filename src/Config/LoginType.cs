/*
 * How the player logs in: none, tourist or Fb, numbered 0 to 2.
 */
namespace Config
{
    public enum LoginType
    {
        kLoginTypeNull = 0,
        kLoginTypeTourist = 1,
        kLoginTypeFb = 2,
    }
}
