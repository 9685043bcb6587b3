/*
 * A wrapper prefab; CreateView takes menuView out of it and destroys the rest.
 */
using UnityEngine;
using InspectorToolkit;

namespace Bowser.Menus
{
	public class MenuViewPrefab : MonoBehaviour
	{
		[Info("Edit the menu view instance within instead of this prefab container.")]
		public MenuViewData menuView;
	}
}
