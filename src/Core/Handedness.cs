/*
 * Left and Right cast to 0 and 1, the indexes LocalPlayer's per-hand arrays use.
 */
namespace Bowser.Core
{
    public enum Handedness
    {
        Left,
        Right
    }
}
