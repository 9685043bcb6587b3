/*
 * The help menu variant that uses uGUI buttons. Previous and next step the paged content, and each
 * button is shown only while a page exists in its direction.
 */
namespace Bowser.Menus
{
	public class HelpMenuUIViewController : HelpMenuViewController
	{
		private readonly HelpMenuUIViewData viewDataUI;

		public HelpMenuUIViewController(HelpMenuUIViewData viewData, IHandMenuTracking tracking)
				: base(viewData, tracking)
		{
			viewDataUI = viewData;
			viewData.previousButton.onClick.AddListener(() => viewData.OnPreviousClicked());
			viewData.nextButton.onClick.AddListener(() => viewData.OnNextClicked());
		}

		public override void Stop()
		{
			base.Stop();
			// RemoveAllListeners also strips any listener added to these buttons elsewhere.
			viewDataUI.previousButton.onClick.RemoveAllListeners();
			viewDataUI.nextButton.onClick.RemoveAllListeners();
		}

		public override void SetNextVisible(bool isVisible)
		{
			viewDataUI.nextButton.gameObject.SetActive(isVisible);
		}

		public override void SetPreviousVisible(bool isVisible)
		{
			viewDataUI.previousButton.gameObject.SetActive(isVisible);
		}
	}
}
