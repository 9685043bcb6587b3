/*
 * Standing is declared first, so it is the enum's default value.
 */
namespace Bowser.Settings
{
    public enum SitStandingMode
    {
        Standing,
        Sitting
    }
}
