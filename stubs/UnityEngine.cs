// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.Serialization): a plain
// replacement with only what the project calls, so its code runs without Unity. Objects, components, the
// transform hierarchy, Instantiate/Destroy, the messages the project's classes have and a small frame loop
// (EngineLoop) that the host runs in place of Unity's own. There is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => !IsNull(obj);
        public static bool operator ==(Object a, Object b) => (IsNull(a) && IsNull(b)) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies the original's whole object tree; references inside the tree point at the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            // Copies keep the originals' names, while Unity appends (Clone) to the returned root's
            // name.
            GameObject copy = CopyTree(root, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                CopyFields(pair.Key, pair.Value, copies);
            }
            copy.transform.Attach(parent);
            copy.SetActive(root.activeSelf);
            parent?.SendChildrenChanged();
            return (T)copies[original];
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, original.transform.GetType());
            copy.activeSelf = false;
            foreach (Component component in original.components)
            {
                copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            }
            copies[original] = copy;
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.transform.Attach(copy.transform);
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        private static void CopyFields(object original, object copy, Dictionary<Object, Object> copies)
        {
            for (Type type = original.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsNotSerialized && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(copy, CopyValue(field.GetValue(original), copies));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object obj:
                    return copies.TryGetValue(obj, out Object copy) ? copy : obj;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
                    }
                    return arrayCopy;
                case string _:
                    return value;
            }
            Type type = value?.GetType();
            if (type == null || !type.IsClass || !type.IsDefined(typeof(SerializableAttribute)))
            {
                return value;
            }
            object plainCopy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : FormatterServices.GetUninitializedObject(type);
            CopyFields(value, plainCopy, copies);
            return plainCopy;
        }

        public static void Destroy(Object obj)
        {
            // This takes effect at once, not at the end of the frame as in Unity.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null, false);
                gameObject.SetActive(false);
                gameObject.DestroyTree();
            }
            // A destroyed component is only marked: it stays in its GameObject's list, and a
            // MonoBehaviour gets no OnDisable or OnDestroy. Unity removes it and sends both.
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity's default name is New Game Object.
        /// </summary>
        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type)))
            {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.behaviours.Add(behaviour);
                if (activeInHierarchy)
                {
                    // Awake is never sent here, while Unity calls Awake before OnEnable and also
                    // adds components named by RequireComponent.
                    behaviour.SendMessage("OnEnable");
                }
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                SendToActiveTree(value ? "OnEnable" : "OnDisable");
            }
        }

        private void SendToActiveTree(string message)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(behaviour => behaviour.enabled))
            {
                behaviour.SendMessage(message);
            }
            foreach (Transform child in transform.children.ToArray().Where(child => child.gameObject.activeSelf))
            {
                child.gameObject.SendToActiveTree(message);
            }
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children)
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    // OnDestroy goes to every behaviour here, even ones never active, while Unity
                    // sends it only to objects that were once active.
                    behaviour.SendMessage("OnDestroy");
                    EngineLoop.behaviours.Remove(behaviour);
                }
                component.destroyed = true;
            }
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return new T[0];
            }
            return gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                // Inactive parents are searched too, while Unity's default overload skips inactive
                // GameObjects.
                T component = current.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain property, so changing it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        [field: SerializeField] public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the message method of that name, as Unity does, when this class has one.</summary>
        internal void SendMessage(string message)
        {
            // Only this behaviour's own method is called, while Unity's SendMessage reaches every
            // script on the GameObject and can pass an argument.
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    /// <summary>The host's frame loop: Start once, then Update and LateUpdate of active behaviours.</summary>
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Active().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.SendMessage("Start");
            }
            // A behaviour created or enabled during the Start pass gets Update this frame and
            // Start only on the next frame. Unity calls Start before an object's first Update.
            foreach (MonoBehaviour behaviour in Active())
            {
                behaviour.SendMessage("Update");
            }
            foreach (MonoBehaviour behaviour in Active())
            {
                behaviour.SendMessage("LateUpdate");
            }
        }

        /// <summary>Destroys every object, as unloading the scene would.</summary>
        public static void Clear()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(behaviour => behaviour))
            {
                Object.Destroy(behaviour.gameObject);
            }
        }

        internal static IEnumerable<MonoBehaviour> Active() => behaviours.ToArray().Where(behaviour => behaviour && behaviour.isActiveAndEnabled);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        [field: SerializeField] public Vector3 localPosition { get; set; }
        [field: SerializeField] public Quaternion localRotation { get; set; } = Quaternion.identity;
        [field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position => parent == null ? localPosition : parent.TransformPoint(localPosition);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform GetChild(int index) => children[index];

        private Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(LossyScale(), point);

        private Vector3 LossyScale() => parent == null ? localScale : Vector3.Scale(parent.LossyScale(), localScale);

        /// <summary>Keeps the local values: the project always passes worldPositionStays false.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Transform oldParent = parent;
            // A change of parent sends no OnEnable or OnDisable here even when activeInHierarchy
            // changes, and the child gets no OnTransformParentChanged. Unity sends all of these.
            Attach(newParent);
            oldParent?.SendChildrenChanged();
            newParent?.SendChildrenChanged();
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        internal void SendChildrenChanged()
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(behaviour => behaviour.isActiveAndEnabled))
            {
                behaviour.SendMessage("OnTransformChildrenChanged");
            }
        }

        public void SetAsFirstSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        [field: SerializeField] public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        [field: SerializeField] public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        [field: SerializeField] public Vector2 sizeDelta { get; set; }

        /// <summary>The size given by sizeDelta and the anchors' stretch over the parent's rect.</summary>
        public Rect rect
        {
            // Only width exists, and a parent that is not a RectTransform counts as width 0. For
            // example, sizeDelta.x 10 with anchors 0 to 1 under a parent of width 100 gives 10 + 1
            // × 100 = 110.
            get
            {
                Rect parentRect = parent is RectTransform rectParent ? rectParent.rect : default;
                return new Rect
                {
                    width = sizeDelta.x + (anchorMax.x - anchorMin.x) * parentRect.width,
                };
            }
        }
    }

    public struct Rect
    {
        public float width;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => Mathf.Sqrt(Dot(this, this));
        public Vector3 normalized => Normalize(this);

        public void Normalize() => this = Normalize(this);

        public static Vector3 Normalize(Vector3 value)
        {
            float length = value.magnitude;
            return length > 1e-5f ? value * (1 / length) : zero;
        }

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        private static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad / 2;
            Vector3 v = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        /// <summary>Rotates z degrees around z, then x around x, then y around y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.magnitude < 0.5f)
            {
                r = new Vector3(1, 0, 0);
            }
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = Mathf.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (cos < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                cos = -cos;
            }
            float wa = 1 - t, wb = t;
            if (cos < 0.9999f)
            {
                float angle = (float)Math.Acos(cos), sin = (float)Math.Sin(angle);
                wa = (float)Math.Sin(wa * angle) / sin;
                wb = (float)Math.Sin(wb * angle) / sin;
            }
            var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Plane
    {
        private readonly Vector3 normal;
        private readonly float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public Vector3 ClosestPointOnPlane(Vector3 point) => point - normal * (Vector3.Dot(normal, point) + distance);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Acos(float f) => (float)Math.Acos(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        /// <summary>
        /// The tolerance here is absolute, while Unity's scales with the larger operand.
        /// </summary>
        public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;

        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        /// <summary>
        /// Unity's Color.yellow is (1, 0.92, 0.016, 1), not pure yellow.
        /// </summary>
        public static Color yellow => new Color(1, 1, 0);
        public static Color magenta => new Color(1, 0, 1);
        public static Color cyan => new Color(0, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// alpha fades nothing here, while Unity's CanvasGroup multiplies the alpha of the group's
        /// UI.
        /// </summary>
        public float alpha = 1;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
    }

    public static class Debug
    {
        public static void Log(object message, Object context) => Write(message, LogType.Log);
        public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
        public static void LogError(object message, Object context) => Write(message, LogType.Error);

        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        private static void Write(object message, LogType type)
        {
            Console.WriteLine($"[{type}] {message}");
            // stackTrace is always empty here, while Unity passes a trace according to its log
            // settings.
            Application.logMessageReceived?.Invoke($"{message}", string.Empty, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static LogCallback logMessageReceived;

        /// <summary>Sends OnApplicationQuit to every behaviour, as quitting does.</summary>
        public static void Quit()
        {
            // This only sends the message and nothing stops, whereas Unity's Quit ends the player.
            foreach (MonoBehaviour behaviour in EngineLoop.behaviours.ToArray())
            {
                behaviour.SendMessage("OnApplicationQuit");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// There are no persistent listeners set in the editor, which Unity's Invoke also calls.
        /// </summary>
        private System.Collections.Generic.List<UnityAction> listeners = new System.Collections.Generic.List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}
