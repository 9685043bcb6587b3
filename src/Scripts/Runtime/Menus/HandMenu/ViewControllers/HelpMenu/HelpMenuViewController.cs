/*
 * Subscribes to page updates in the constructor. On each update it refreshes button visibility,
 * the counter label and tracking. Stop must run before the controller is dropped so that no
 * handler is left on pagedContent.
 */
namespace Bowser.Menus
{
	public abstract class HelpMenuViewController : MenuViewController<HelpMenuViewData>
	{
		public HelpMenuViewController(HelpMenuViewData viewData, IHandMenuTracking tracking) : base(viewData, tracking)
		{
			viewData.pagedContent.onPageUpdated += OnPageUpdated;
		}

		public override void Stop()
		{
			base.Stop();

			if (ViewData != null && ViewData.pagedContent != null)
			{
				ViewData.pagedContent.onPageUpdated -= OnPageUpdated;
			}
		}

		protected virtual void OnPageUpdated()
		{
			SetPreviousVisible(ViewData.pagedContent.HasPreviousPage);
			SetNextVisible(ViewData.pagedContent.HasNextPage);
			// The label shows Page plus one, so Page 0 of MaxPages 3 reads "1 / 3", while tracking
			// gets the raw Page.
			UpdatePageCounter(ViewData.pagedContent.Page + 1, ViewData.pagedContent.MaxPages);

			tracking.HandMenuHelpPageChanged(ViewData.tabId, ViewData.pagedContent.Page);
		}

		public virtual void UpdatePageCounter(int currentPage, int totalPages)
		{
			ViewData.pageCounterLabel.text = $"{currentPage} / {totalPages}";
		}

		public abstract void SetPreviousVisible(bool isVisible);

		public abstract void SetNextVisible(bool isVisible);
	}
}
