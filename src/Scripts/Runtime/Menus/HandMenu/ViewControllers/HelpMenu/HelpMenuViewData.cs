/*
 * Base help view data: paged content and counter label, whose handlers step one page back or
 * forward.
 */
using Bowser.UI3D;

namespace Bowser.Menus
{
	public abstract class HelpMenuViewData : MenuViewData
	{
		public PagedContentRect pagedContent;

		public TextComponentReference pageCounterLabel;

		public void OnPreviousClicked()
		{
			pagedContent.PreviousPage();
		}

		public void OnNextClicked()
		{
			pagedContent.NextPage();
		}
	}
}
