/*
 * UI player list view data that adds nothing to the base.
 */
namespace Bowser.Menus
{
	public class PlayerListMenuUIViewData : PlayerListMenuViewData
	{
	}
}
