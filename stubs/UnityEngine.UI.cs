// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): only what the project
// calls. Selectables change state on pointer events, a Button invokes onClick on a pointer click, and
// ExecuteEvents lets the host send pointer events to an object's handlers as Unity's EventSystem would.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            ColorTint,
            SpriteSwap,
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled,
        }

        [SerializeField] private bool m_Interactable = true;
        private bool isPointerInside;
        private bool isPointerDown;
        private bool hasSelection;

        public bool interactable
        {
            get => m_Interactable;
            set
            {
                m_Interactable = value;
                UpdateState();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            UpdateState();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            UpdateState();
        }

        /// <summary>Pressing also selects, as Unity's event system does.</summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            isPointerDown = true;
            // Unlike Unity, this ignores the pointer button and interactable. Selection is also
            // never cleared, so after release the state stays Selected, whereas Unity clears it
            // through OnDeselect.
            hasSelection = true;
            UpdateState();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPointerDown = false;
            UpdateState();
        }

        private void UpdateState()
        {
            DoStateTransition(!interactable ? SelectionState.Disabled
                : isPointerDown ? SelectionState.Pressed
                : hasSelection ? SelectionState.Selected
                : isPointerInside ? SelectionState.Highlighted
                : SelectionState.Normal, false);
        }

        /// <summary>
        /// This is empty here, while Unity tints the target graphic or swaps its sprite; only
        /// overrides act on the state.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity also requires the left button and an active, enabled button.
            if (interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>Sets the colour at once: there is no renderer to fade.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Duration and flags are ignored and the color field itself changes, while Unity fades
            // the CanvasRenderer's colour and leaves color as it was.
            color = targetColor;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class ScrollRect : MonoBehaviour
    {
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.9f, 0.9f, 0.9f),
            pressedColor = new Color(0.8f, 0.8f, 0.8f),
            selectedColor = new Color(0.9f, 0.9f, 0.9f),
            disabledColor = new Color(0.8f, 0.8f, 0.8f, 0.5f),
            fadeDuration = 0.1f,
        };
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite selectedSprite;
        public Sprite disabledSprite;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<in T>(T handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler => (handler, data) => handler.OnPointerClick((PointerEventData)data);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (handler, data) => handler.OnPointerEnter((PointerEventData)data);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (handler, data) => handler.OnPointerExit((PointerEventData)data);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (handler, data) => handler.OnPointerDown((PointerEventData)data);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (handler, data) => handler.OnPointerUp((PointerEventData)data);

        /// <summary>Calls the function on each active and enabled handler of type T on the target.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            T[] handlers = target.components.OfType<T>().Where(handler => !(handler is Behaviour behaviour) || behaviour.isActiveAndEnabled).ToArray();
            foreach (T handler in handlers)
            {
                // An exception from a handler propagates and skips later handlers, while Unity
                // catches and logs each one.
                functor(handler, eventData);
            }
            return handlers.Length > 0;
        }
    }
}
