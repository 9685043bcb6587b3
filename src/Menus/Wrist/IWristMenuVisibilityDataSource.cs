/*
 * Exposes only whether the wrist menu is currently visible.
 */
namespace Bowser.Menus
{
    public interface IWristMenuVisibilityDataSource
    {
        bool IsWristMenuVisible { get; }
    }
}
