/*
 * Base for category bar section buttons: Setup stores the section id, and OnClicked reports the
 * button to its listener.
 */
using System;
using InspectorToolkit;
using UnityEngine;

namespace Bowser.Menus
{
    public abstract class MenuSectionButtonData : MonoBehaviour
    {
        [NonSerialized, ShowInInspector(PlayModeVisibility.PlayModeOnly, false)]
        public string sectionId;
        
        protected IMenuSectionButtonListener listener;


        public virtual void Setup(IMenuSectionInfo info)
        {
            sectionId = info.ID;
        }

        public void SetListener(IMenuSectionButtonListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Empty by default; subclasses override it to show the selected state.
        /// </summary>
        public virtual void SetSelected(bool isSelected)
        {
        }

        /// <summary>
        /// Requires SetListener to have been called first; with no listener set, this call throws.
        /// </summary>
        public void OnClicked()
        {
            listener.OnSectionButtonClicked(this);
        }
    }
}
