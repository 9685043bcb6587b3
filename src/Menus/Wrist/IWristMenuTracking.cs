/*
 * Receives a notification that the wrist menu was shown.
 */
namespace Bowser.Menus
{
    public interface IWristMenuTracking
    {
        void OnShowWristMenu();
    }
}
