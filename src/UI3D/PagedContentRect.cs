/*
 * Shows only the children whose index falls in the current page. The layout is redone on enable,
 * on any change to the child list and on each page step, and then onPageUpdated is raised.
 */
using System;
using UnityEngine;

namespace Bowser.UI3D
{
    /// <summary>Shows one page of its children at a time.</summary>
    public class PagedContentRect : MonoBehaviour
    {
        public event Action onPageUpdated;

        public int itemsPerPage = 4;

        public int Page { get; private set; }
        /// <summary>
        /// This is ceiling division with at least one page: 9 children at 4 per page gives (9 + 3)
        /// / 4 = 3 pages, and 0 children still gives 1.
        /// </summary>
        public int MaxPages => Math.Max(1, (transform.childCount + itemsPerPage - 1) / itemsPerPage);
        public bool HasPreviousPage => Page > 0;
        public bool HasNextPage => Page < MaxPages - 1;

        public void NextPage()
        {
            if (HasNextPage)
            {
                Page++;
                LayoutPage();
            }
        }

        public void PreviousPage()
        {
            if (HasPreviousPage)
            {
                Page--;
                LayoutPage();
            }
        }

        private void OnEnable()
        {
            LayoutPage();
        }

        private void OnTransformChildrenChanged()
        {
            LayoutPage();
        }

        private void LayoutPage()
        {
            Page = Math.Min(Page, MaxPages - 1);
            for (int i = 0; i < transform.childCount; i++)
            {
                // Integer division puts child 5, with 4 per page, on page 1.
                transform.GetChild(i).gameObject.SetActive(i / itemsPerPage == Page);
            }

            onPageUpdated?.Invoke();
        }
    }
}
