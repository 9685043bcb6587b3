/*
 * Inspector data for MultiGraphicButton, with one entry per graphic, each holding its own
 * transition type, color block and sprite state.
 */
using System;
using InspectorToolkit;
using UnityEngine;
using UnityEngine.UI;

namespace Bowser.Menus
{
    public class MultiGraphicSettings : MonoBehaviour
    {
        [Info("This feature is deprecated. Please use Selectable3D, SelectableStates & SelectableFeedback.", InfoAttribute.MessageType.Warning), Link("Find out more", "https://wiki.example/Using-Interactables")]
        public string deprecated;
        
        public Entry[] entries;
        
        [Serializable]
        public class Entry
        {
            public Graphic graphic;
            public Selectable.Transition transition;
            public ColorBlock colors;
            public SpriteState spriteState;

            /// <summary>
            /// Defaults a new entry to a color tint using the default color block, with no graphic
            /// and an empty sprite state.
            /// </summary>
            public Entry()
            {
                graphic = null;
                transition = Selectable.Transition.ColorTint;
                colors = ColorBlock.defaultColorBlock;
                spriteState = default;
            }
        }
    }
}
