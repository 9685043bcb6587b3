/*
 * Shows, hides and toggles scrolling on a category strip made of a ScrollRect with previous and
 * next buttons, based on the container's child count and whether its content fits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus {
    public class CategoryUIBarData : CategoryBarData
    {
        [Header("UI")]
        public Button previousButton;
        public Button nextButton;
        public ScrollRect scrollRect;
        
        /// <summary>
        /// Compares rounded widths: a viewport of 400.4 and a container of 400.6 become 400 and
        /// 401, so this reports overflow.
        /// </summary>
        public override bool DoesContentExceedViewport => Mathf.RoundToInt((scrollRect.transform as RectTransform).rect.width) <
                                                                                    Mathf.RoundToInt(container.rect.width);

        public override void UpdateState() {
            // Zero children also counts as single here.
            if (container.childCount <= 1 && autoHideIfSingleCategory) {
                gameObject.SetActive(false);
                return;
            }

            // Reactivates the bar because an earlier call may have hidden it.
            gameObject.SetActive(true);
            if (autoDisableScroll && !DoesContentExceedViewport) {
                this.scrollRect.enabled = false;
                this.previousButton.gameObject.SetActive(false);
                this.nextButton.gameObject.SetActive(false);
                return;
            }
            
            this.scrollRect.enabled = true;
            this.previousButton.gameObject.SetActive(true);
            this.nextButton.gameObject.SetActive(true);

        }
    }
}
