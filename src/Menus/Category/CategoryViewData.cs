/*
 * Serialized references for a category menu view, plus the currently selected section id, which is
 * kept only at runtime.
 */
using System;
using InspectorToolkit;
using UnityEngine;

namespace Bowser.Menus
{
    public class CategoryViewData : MenuViewData
    {
        public MenuSectionButtonData categoryPrefab;
        public CategoryBarData categoryBar;
        public RectTransform viewContainer;
        
        [NonSerialized, ShowInInspector]
        public string selectedSectionId;
    }
}
