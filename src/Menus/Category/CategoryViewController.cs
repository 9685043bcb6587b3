/*
 * Drives a tabbed menu in which each category has a button instantiated into the category bar and
 * a view controller registered under the same string ID. Picking a button hides the current view
 * and shows the matching one. Both AddCategory and RegisterView must be called with the same ID
 * before that category can be shown. The selected ID is kept in the data object, so the
 * parameterless Show brings back the last selection after Hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bowser.Core;
using InspectorToolkit;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Bowser.Menus
{
    public class CategoryViewController : MenuViewController, IMenuSectionButtonListener
    {
        public Transform ViewContainer => data.viewContainer;

        private CategoryViewData data;
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each category ID can be registered only
        /// once; the same rule holds for button IDs in AddCategory.
        /// </summary>
        private Dictionary<string, MenuViewController> categoryToView;
        private Dictionary<string, MenuSectionButtonData> sectionIdToSectionInstance;
        

        public CategoryViewController(CategoryViewData data)
        {
            this.data = data;
            sectionIdToSectionInstance = new Dictionary<string, MenuSectionButtonData>();
            categoryToView = new Dictionary<string, MenuViewController>();
        }

        public void UpdateState()
        {
            data.categoryBar.UpdateState();
        }
        
        /// <param name="category">This should match category name of what you called AddCategory beforehand</param>
        public void RegisterView<TMenuView>(TMenuView menuView, string category) where TMenuView : MenuViewController
        {
            categoryToView.Add(category, menuView);
            data.categoryBar.UpdateState();
        }

        public void AddCategory(IMenuSectionInfo menuSectionInfo)
        {
            // A section that supplies its own prefab overrides the shared category prefab. Every
            // button starts unselected until Show marks one.
            MenuSectionButtonData section = Object.Instantiate(menuSectionInfo.HasCustomPrefab ? menuSectionInfo.CustomPrefab : data.categoryPrefab, data.categoryBar.container);
            section.transform.ResetTransform();
            section.Setup(menuSectionInfo);
            section.SetListener(this);
            section.SetSelected(false);
            
            sectionIdToSectionInstance.Add(menuSectionInfo.ID, section);
        }

        public override void Show()
        {
            if (string.IsNullOrEmpty(data.selectedSectionId))
            {
                // With nothing selected yet, this falls back to the first key the dictionary
                // yields; First throws if no view has been registered.
                data.selectedSectionId = categoryToView.Keys.First();
            }

            Show(data.selectedSectionId);
        }

        private void HideCurrentSection()
        {
            if (!string.IsNullOrEmpty(data.selectedSectionId))
            {
                // An ID with no registered view is skipped silently here, whereas Show(string)
                // throws for it.
                if (categoryToView.TryGetValue(data.selectedSectionId, out MenuViewController controller))
                {
                    controller.Hide();
                    sectionIdToSectionInstance[data.selectedSectionId].SetSelected(false);
                }
            }
        }
        
        public void Show(string sectionId)
        {
            HideCurrentSection();
            
            data.gameObject.SetActive(true);

            if (categoryToView.TryGetValue(sectionId, out MenuViewController controller))
            {
                controller.Show();
                // Throws KeyNotFoundException if a view was registered under an ID that never got
                // a button through AddCategory.
                sectionIdToSectionInstance[sectionId].SetSelected(true);
            }
            else
            {
                // By this point the previous section has already been hidden, and
                // selectedSectionId still holds its ID.
                throw new TabNotFoundException(sectionId);
            }

            data.selectedSectionId = sectionId;
        }

        public override void Hide()
        {
            // Only the root is deactivated. The inner view and selectedSectionId are left
            // untouched, so the next Show reopens the same section.
            data.gameObject.SetActive(false);
        }

        void IMenuSectionButtonListener.OnSectionButtonClicked(MenuSectionButtonData menuTabData)
        {
            Show(menuTabData.sectionId);
        }

        public override void OnHiddenByPopup()
        {
            data.gameObject.SetActive(false);
        }

        public override void OnPopupRemoved()
        {
            data.gameObject.SetActive(true);
        }
    }
}
