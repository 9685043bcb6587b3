/*
 * Confirm-to-leave popup. Confirm runs the injected leave action, and cancel asks the popup
 * container to hide this popup.
 */
using System;
using Bowser.Core;
using PlayerManager;
using UnityEngine.UI;

namespace Bowser.Menus
{
	public class LeavePopupViewController : MenuViewController<LeavePopupViewData>
	{
		private Action leaveBowser;

		public LeavePopupViewController(
				Action leaveBowser,
				LeavePopupViewData viewData, IPopupContainerController popupContainerController, IHandMenuTracking tracking)
				: base(viewData, tracking)
		{
			this.leaveBowser = leaveBowser;

			viewData.confirmButton.onClick.AddListener(OnLeaveConfirmed);
			viewData.cancelButton.onClick.AddListener(() =>
			{
				popupContainerController.HidePopup(this);
			});
		}

		private void OnLeaveConfirmed()
		{
			leaveBowser.Invoke();
		}
	}
}
