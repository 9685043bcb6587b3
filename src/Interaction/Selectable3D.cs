/*
 * Clickable component for world-space objects: when a pointer click reaches it, it raises
 * OnClicked with itself as the interactable, then runs the actions added through AddOnClicked.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bowser.Interaction
{
    public class ClickEventArgs
    {
        public Selectable3D interactable;
    }

    public class Selectable3D : MonoBehaviour, IPointerClickHandler
    {
        public event Action<ClickEventArgs> OnClicked;

        private Action onClickedActions;

        public void AddOnClicked(Action action)
        {
            onClickedActions += action;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClicked?.Invoke(new ClickEventArgs { interactable = this });
            onClickedActions?.Invoke();
        }
    }
}
