/*
 * Scene component holding the containers, the tab prefab and the selection ids that
 * MenuContainerViewController reads and writes.
 */
using System;
using InspectorToolkit;
using UnityEngine;

namespace Bowser.Menus
{
	public class MenuContainerViewData : MonoBehaviour
	{
		public RectTransform viewContainer;
		public RectTransform tabContainer;
		public RectTransform popupContainer;

		public MenuSectionButtonData tabPrefab;

		/// <summary>
		/// Not serialized, so it starts null on each load.
		/// </summary>
		[NonSerialized, ShowInInspector]
		public string selectedTabId;

		[NonSerialized, ShowInInspector]
		public string selectedCategoryId;

		public void Show(string tab, string category)
		{

		}
	}
}
