/*
 * 3D player list data that adds Selectable3D paging buttons and a title paged content.
 */
using Bowser.Interaction;
using Bowser.UI3D;

namespace Bowser.Menus
{
	public class PlayerListMenu3DViewData : PlayerListMenuViewData
	{
		public Selectable3D previousButton;
		public Selectable3D nextButton;
		public PagedContentRect titleListPagedContent;
	}
}
