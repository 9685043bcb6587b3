/*
 * Help view data with uGUI previous and next buttons and event triggers.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Bowser.Menus
{
	public class HelpMenuUIViewData : HelpMenuViewData
	{
		public Button previousButton;

		public Button nextButton;

		public EventTrigger[] buttonTriggers;
	}
}
