/*
 * Wires the previous and next buttons; the lambdas read OnPrevious and OnNext at click time, so
 * they work even though SetupWithValues assigns them after Setup.
 */
using Bowser.Settings;
using Fidelity.Localization;
using InspectorToolkit;
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus {
	public class SettingUIEntryData : SettingEntryData
	{
		[SerializeField] private Button previousButton;
		[SerializeField] private Button nextButton;

		public override void Setup() {
			base.Setup();
			this.previousButton.onClick.AddListener(() => {
				OnPrevious();
			});
			this.nextButton.onClick.AddListener(() => {
				OnNext();
			});
		}
	}
}
