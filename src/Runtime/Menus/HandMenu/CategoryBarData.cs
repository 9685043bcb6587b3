/*
 * Abstract base for a category strip: a subclass reports whether the container's content overflows
 * its viewport and applies show, hide and scroll state in UpdateState, following the two flags.
 */
using InspectorToolkit;
using UnityEngine;
using UnityEngine.UI;
using Void = InspectorToolkit.Void;

namespace Bowser.Menus {
    public abstract class CategoryBarData : MonoBehaviour
    {
        public RectTransform container;

        public bool autoHideIfSingleCategory;

        [Tooltip("If content fits within container then disable scrolling functionality")]
        public bool autoDisableScroll = true;
        
        [ShowInInspector]
        public abstract bool DoesContentExceedViewport { get; }

        [ButtonMethod(ButtonMethodDrawOrder.AfterInspector)]
        public abstract void UpdateState();
    }
}
