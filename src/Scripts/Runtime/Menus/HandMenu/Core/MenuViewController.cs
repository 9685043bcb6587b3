/*
 * The non-generic base lets the container store every controller in one dictionary. The generic
 * base shows, hides, covers and uncovers its view by toggling the view's GameObject, so being
 * covered by a popup looks the same as being hidden.
 */
using UnityEngine;

namespace Bowser.Menus
{
	public abstract class MenuViewController
	{
		public abstract void Show();

		public abstract void Hide();

		public virtual void OnHiddenByPopup()
		{
		}

		public virtual void OnPopupRemoved()
		{
		}
	}

	public abstract class MenuViewController<TMenuViewData> : MenuViewController
			where TMenuViewData : MenuViewData
	{
		protected readonly TMenuViewData ViewData;
		protected readonly IHandMenuTracking tracking;

		public MenuViewController(TMenuViewData viewData, IHandMenuTracking tracking)
		{
			ViewData = viewData;
			this.tracking = tracking;
		}

		/// <summary>
		/// Subclasses release their listeners here and call base first.
		/// </summary>
		public virtual void Stop()
		{
		}

		public override void Show()
		{
			ViewData.gameObject.SetActive(true);
		}

		public override void Hide()
		{
			ViewData.gameObject.SetActive(false);
		}

		public override void OnHiddenByPopup()
		{
			ViewData.gameObject.SetActive(false);
		}

		public override void OnPopupRemoved()
		{
			ViewData.gameObject.SetActive(true);
		}
	}
}
