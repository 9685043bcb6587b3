/*
 * Wrist menu view with UI buttons: the constructor wires the leave button to show the leave popup
 * through the menu container, and the close button to Hide.
 */
using Bowser.Core;
using Bowser.Interaction;

namespace Bowser.Menus
{
    public class WristMenuUIView : WristMenuView
    {
        private WristMenuUIViewData uiData;
        
        public WristMenuUIView(WristMenuUIViewData data, MenuContainerViewController menuContainerViewController, LocalPlayer localPlayer, LeavePopupViewController leavePopup, IWristMenuTracking tracking) : base(data, menuContainerViewController, localPlayer, leavePopup, tracking)
        {
            uiData = data;
            
            uiData.leaveButton.onClick.AddListener(() => { menuContainerViewController.ShowPopup(leavePopup); });
            uiData.closeButton.onClick.AddListener(() => { Hide(); });
        }

        /// <summary>
        /// Hides the leave button while a popup is displayed and restores it afterwards.
        /// </summary>
        public override void OnPopupDisplayedChanged(bool popupIsActive)
        {
            uiData.leaveButton.gameObject.SetActive(!popupIsActive);
        }
    }
}
