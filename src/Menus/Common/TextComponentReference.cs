/*
 * Wraps either a UI or a world-space TextMeshPro text, so callers can read and write text without
 * knowing which one is assigned.
 */
using System;
using TMPro;
using UnityEngine;

namespace Bowser.Menus
{
    [Serializable]
    public class TextComponentReference
    {
        [SerializeField] private TextMeshPro textMeshPro;
        [SerializeField] private TextMeshProUGUI textMeshProUGUI;

        public string text
        {
            // The UI component wins when both are set; with neither, the getter throws
            // NotSupportedException unless the application is quitting, in which case it returns
            // null.
            get
            {
                if (textMeshProUGUI != null)
                {
                    return textMeshProUGUI.text;
                }
                
                if (textMeshPro != null)
                {
                    return textMeshPro.text;
                }

                if (!BowserApplication.IsQuitting)
                {
                    throw new NotSupportedException();
                }
                
                return null;
            }

            set
            {
                if (textMeshProUGUI != null)
                {
                    textMeshProUGUI.text = value;
                    return;
                }
                
                if (textMeshPro != null)
                {
                    textMeshPro.text = value;
                    return;
                }
                
                // While quitting, a write with no component assigned is dropped instead of
                // throwing.
                if (!BowserApplication.IsQuitting)
                {
                    throw new NotSupportedException();
                }
            }
        }
    }
}
