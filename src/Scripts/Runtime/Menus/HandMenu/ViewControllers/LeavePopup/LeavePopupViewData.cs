/*
 * The confirm and cancel buttons of the leave popup.
 */
using UnityEngine.UI;

namespace Bowser.Menus
{
	public class LeavePopupViewData : MenuViewData
	{
		public Button confirmButton;
		public Button cancelButton;
	}
}
