/*
 * Base for one setting row: SetupWithValues binds a SettingValues so next and previous step
 * through it, the value label redraws on change, and changes are reported with the setting's key.
 */
using System;
using Bowser.Settings;
using Fidelity.Localization;
using UnityEngine;

namespace Bowser.Menus {
	public abstract class SettingEntryData : MonoBehaviour {
		public LocalizedText titleLabel;
		public LocalizedText valueLabel;
		public Action OnNext;
		public Action OnPrevious;

		public virtual void Setup() {

		}

		public void SetupWithValues<T>(SettingValues<T> collection, Action<string, T> onSettingChanged, Action<T> preChangeAction = null) {
			Setup();
			this.OnNext = collection.Next;
			this.OnPrevious = collection.Previous;

			collection.setting.AddCallbackAndCallNow(enumValue => {
				// Runs before the string id is read, so an action that edits this or another
				// collection's strings or flags changes the text shown.
				preChangeAction?.Invoke(enumValue);
				string stringId = collection.GetLocalizedStringId(enumValue);
				collection.SetIndexFromSettingValue(enumValue);
				if (collection.setRawText) {
					valueLabel.ShowRawText(stringId);
				} else {
					valueLabel.ShowString(stringId);
				}
			});
			
			collection.setting.AddCallback(enumValue => {
				onSettingChanged.Invoke(collection.setting.key, enumValue);
			});
		}
	}
}
