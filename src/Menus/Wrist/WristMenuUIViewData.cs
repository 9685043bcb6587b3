/*
 * View data that adds the leave and close buttons used only by the UI wrist menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus
{
    public class WristMenuUIViewData : WristMenuViewData
    {
        [Header("UI Only Components")]
        public Button leaveButton;
        public Button closeButton;
    }
}
