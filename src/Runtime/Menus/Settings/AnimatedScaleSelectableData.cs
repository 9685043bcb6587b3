/*
 * Holds per-element scale animation settings and live state for a UI element, updated by Unity's
 * pointer events. Pressing and hovering set flags, and AnimatedScaleSelectableHandler reads them
 * on each Tick to move currentScale toward targetScale and write it to rectTransform.
 */
using System;
using InspectorToolkit;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bowser.Menus {
    public class AnimatedScaleSelectableData : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
        public enum AnimationType {
            MoveTowards // Changes in constant speed
        ,
            Spring // Changes in variable speed
        }

        public RectTransform rectTransform;
        public AnimationType animationType;

        public float highlightScale = 1.01f;
        public float pressedScale = 0.99f;

        /// <summary>
        /// Read only in the handler's MoveTowards branch, as the change in scale per second.
        /// </summary>
        [ConditionalField(nameof(animationType), false, AnimationType.MoveTowards)]
        public float scaleSpeed = 1f;

        /// <summary>
        /// Read whenever animationType is not MoveTowards; both spring values are applied once per
        /// Tick, with no frame-time scaling.
        /// </summary>
        [ConditionalField(nameof(animationType), false, AnimationType.Spring)]
        public float animationSpringStiffness = 0.05f;

        [ConditionalField(nameof(animationType), false, AnimationType.Spring)]
        public float animationSpringDamping = 0.2f;

        /// <summary>
        /// Runtime-only state; targetScale and currentScale are rewritten by the handler on every
        /// Tick.
        /// </summary>
        [NonSerialized, ShowInInspector(PlayModeVisibility.Show, false)] public bool isPressed;
        [NonSerialized, ShowInInspector(PlayModeVisibility.Show, false)] public bool isSelected;
        [NonSerialized, ShowInInspector(PlayModeVisibility.Show, false)] public float springVelocity;
        [NonSerialized, ShowInInspector(PlayModeVisibility.Show, false)] public float currentScale = 1f;
        [NonSerialized, ShowInInspector(PlayModeVisibility.Show, false)] public float targetScale = 1f;

        #region Event Handlers

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            this.isPressed = true;
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            this.isPressed = false;
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
            this.isSelected = true;
        }

        /// <summary>
        /// Exit clears only hover, so an element that is still held down keeps the pressed scale
        /// until pointer up.
        /// </summary>
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
            this.isSelected = false;
        }

        #endregion
    }
}
