/*
 * Serializable section description edited in the inspector; the display text comes from the locale
 * when a key is set, and otherwise the id is shown.
 */
using System;
using Fidelity.Localization;
using InspectorToolkit;
using UnityEngine;
using UnityEngine.Serialization;

namespace Bowser.Menus
{
    [Serializable]
    public class MenuSectionInfo : IMenuSectionInfo
    {
        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the old field name displayName.
        /// </summary>
        [FormerlySerializedAs("displayName")]
        public string id;
        public string localizedTextKey;
        
        public Sprite iconSprite;

        [Suffix("Optional")]
        public MenuSectionButtonData customPrefab;

        public string ID => id;
        public bool IsLocalized => !string.IsNullOrEmpty(localizedTextKey);
        public string LocalizedTextKey => localizedTextKey;
        /// <summary>
        /// Example: id "audio" with an empty key yields "audio"; with a key set, the locale's
        /// string for that key is returned instead.
        /// </summary>
        public string LocalizedText => IsLocalized ? Locale.Instance.GetString(LocalizedTextKey) : ID;
        public bool HasIconSprite => iconSprite != null;
        public Sprite IconSprite => iconSprite;
        public bool HasCustomPrefab => customPrefab != null;
        public MenuSectionButtonData CustomPrefab => customPrefab;

        public MenuSectionInfo(string id)
        {
            this.id = id;
        }
    }
}
