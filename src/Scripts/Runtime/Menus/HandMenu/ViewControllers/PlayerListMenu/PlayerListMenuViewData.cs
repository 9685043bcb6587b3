/*
 * Shared player list data: an entry prefab, a list container, count and room code labels, and
 * paged content.
 */
using UnityEngine;
using Bowser.UI3D;

namespace Bowser.Menus
{
	public class PlayerListMenuViewData : MenuViewData
	{
		public PlayerListPlayerEntryData playerEntryPrefab;
		public Transform playerListContainer;
		public TextComponentReference playerCountLabel;
		public TextComponentReference roomCodeLabel;

		public PagedContentRect playerListPagedContent;
	}
}
