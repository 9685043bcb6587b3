/*
 * Button that drives the state transition of several graphics at once, each with its own colors,
 * sprites and transition type, read from a MultiGraphicSettings on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus
{
    [RequireComponent(typeof(MultiGraphicSettings))]
    public class MultiGraphicButton : Button
    {
        /// <summary>
        /// Cached settings; GetSettings fills this lazily if it was not assigned in the inspector.
        /// </summary>
        [SerializeField] private MultiGraphicSettings graphicSettings;

        /// <summary>
        /// Replaces the base transition entirely, so the Button's own transition settings are never
        /// applied; an inactive object, missing settings or a null entries array leaves every
        /// graphic unchanged.
        /// </summary>
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            if (!gameObject.activeInHierarchy || !GetSettings())
            {
                return;
            }

            if (graphicSettings.entries == null)
            {
                return;
            }
            
            foreach (MultiGraphicSettings.Entry entry in graphicSettings.entries)
            {
                DoStateTransition(entry, state, instant);
            }
        }
        

        /// <summary>
        /// Picks the tint and sprite for the state, then applies them according to the entry's
        /// transition type; entries set to Animation or None do nothing, and entries without a
        /// graphic are skipped.
        /// </summary>
        private void DoStateTransition(MultiGraphicSettings.Entry entry, SelectionState state, bool instant)
        {
            if (entry.graphic == null)
            {
                return;
            }
            
            Color tintColor;
            
            Sprite transitionSprite;
            
            switch (state)
            {
                case SelectionState.Normal:
                    tintColor = entry.colors.normalColor;
                    // A null override sprite restores the Image's own sprite in the normal state.
                    transitionSprite = null;
                    break;
                case SelectionState.Highlighted:
                    tintColor = entry.colors.highlightedColor;
                    transitionSprite = entry.spriteState.highlightedSprite;
                    break;
                case SelectionState.Pressed:
                    tintColor = entry.colors.pressedColor;
                    transitionSprite = entry.spriteState.pressedSprite;
                    break;
                case SelectionState.Selected:
                    tintColor = entry.colors.selectedColor;
                    transitionSprite = entry.spriteState.selectedSprite;
                    break;
                case SelectionState.Disabled:
                    tintColor = entry.colors.disabledColor;
                    transitionSprite = entry.spriteState.disabledSprite;
                    break;
                default:
                    // Unknown states fall back to black with no sprite.
                    tintColor = Color.black;
                    transitionSprite = null;
                    break;
            }
            
            switch (entry.transition)
            {
                case Transition.ColorTint:
                    // Fades with zero duration when instant, ignoring time scale and also fading
                    // alpha.
                    entry.graphic.CrossFadeColor(tintColor, instant ? 0 : entry.colors.fadeDuration, true, true);
                    break;
                case Transition.SpriteSwap:
                    // Sprite swap only affects Image graphics; any other graphic just gets the
                    // color fade below.
                    if (entry.graphic is Image image)
                    {
                        image.overrideSprite = transitionSprite;
                    }
                    entry.graphic.CrossFadeColor(tintColor, instant ? 0 : entry.colors.fadeDuration, true, true);
                    break;
            }
        }
        
        
        
        /// <summary>
        /// Returns whether settings are available, looking them up on this GameObject and caching
        /// them when the field is empty.
        /// </summary>
        private bool GetSettings()
        {
            if (graphicSettings == null)
            {
                graphicSettings = Find.ComponentOnGameObject<MultiGraphicSettings>(gameObject);
            }

            return graphicSettings != null;
        }
    }
}
