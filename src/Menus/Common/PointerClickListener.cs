/*
 * Forwards pointer clicks on this object to the onPointerClick delegate; clicks are ignored while
 * no delegate is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bowser.Menus
{
    public class PointerClickListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<PointerEventData> onPointerClick;

        public void OnPointerClick(PointerEventData eventData)
        {
           onPointerClick?.Invoke(eventData);
        }
    }
}
