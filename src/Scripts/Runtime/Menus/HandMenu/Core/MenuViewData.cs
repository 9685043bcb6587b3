/*
 * Base component for every menu view, carrying the tab and category ids that are set at runtime.
 */
using System;
using UnityEngine;
using InspectorToolkit;

namespace Bowser.Menus
{
	public class MenuViewData : MonoBehaviour
	{
		[NonSerialized, ShowInInspector]
		public string tabId;

		[NonSerialized, ShowInInspector]
		public string categoryId;

		public RectTransform RectTransform
		{
			// This is null if the transform is not a RectTransform.
			get { return transform as RectTransform; }
		}
	}
}
