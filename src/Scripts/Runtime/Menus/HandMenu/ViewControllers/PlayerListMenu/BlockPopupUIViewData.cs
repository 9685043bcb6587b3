/*
 * Two groups: a confirm stage with prompt, locale id and confirm and cancel buttons, and a
 * confirmed stage with result, locale id and close; each id's text has "{0}" replaced by the
 * player name.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Bowser.Menus
{
	public class BlockPopupUIViewData : MenuViewData
	{
		[Header("Confirm Block")]
		public Transform confirmRoot;
		public TextMeshProUGUI blockPlayerText;
		public string confirmBlockPlayerStringId;
		public Button confirmButton;
		public Button cancelButton;

		[Header("Block Confirmed")]
		public Transform confirmedRoot;
		public TextMeshProUGUI blockedPlayerText;
		public string confirmedBlockPlayerStringId;
		public Button closeButton;
	}
}
