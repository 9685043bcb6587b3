/*
 * Shows and hides popup menu view controllers within a container.
 */
namespace Bowser.Menus
{
    public interface IPopupContainerController
    {
        void ShowPopup(MenuViewController popup);
        void HidePopup(MenuViewController popup);
    }
}
