// Stand-in for the Unity engine, not Unity's code: objects, game objects, components, transforms
// and coroutines, with only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        string objectName;
        public HideFlags hideFlags;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the name alone here; Unity adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>
        /// Copies the game object with its children and components into the scene. References
        /// inside the copied hierarchy point at the copies, as Unity does.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) {
                if (c is Transform) continue;
                // Every field is copied and remapped, private ones too. Unity copies only
                // serialized fields and leaves the rest at their defaults in the clone.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
                        object value = field.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(c, mapped);
                        // Only arrays are duplicated. A List or other collection field stays
                        // shared between the original and the copy, unlike Unity, which builds new
                        // ones.
                        if (value is Array array) {
                            array = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++) {
                                if (array.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) array.SetValue(m, i);
                            }
                            field.SetValue(c, array);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Log("spawned " + copy.name + " at " + position);
            foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>()) b.Awaken();
            return original is Component ? map[original] : copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool isActive = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] componentTypes) : this(name, componentTypes.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type t in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)AddComponent(transformType);
            Engine.objects.Add(this);
        }

        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool inScene => !transform.root.gameObject.isPrefab;

        /// <summary>
        /// Deactivating stops the coroutines under the object and sends OnDisable; activating
        /// sends OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == isActive) return;
            MonoBehaviour[] all = Subtree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            bool[] was = all.Select(b => b.isActiveAndEnabled).ToArray();
            isActive = value;
            if (!value) Engine.StopCoroutines(c => !c.gameObject.activeInHierarchy);
            for (int i = 0; i < all.Length; i++) {
                if (was[i] != all[i].isActiveAndEnabled) all[i].Toggled();
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray()) {
                foreach (GameObject g in child.gameObject.Subtree()) yield return g;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) {
                Engine.behaviours.Add(b);
                if (Engine.running) b.Awaken();
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The active objects only, this one included.</summary>
        public T[] GetComponentsInChildren<T>() => Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>Calls the method, private ones too, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, methodName);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform.GetType()) { tag = tag, isActive = isActive, hideFlags = hideFlags };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform))) {
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour b) Engine.behaviours.Add(b);
                map[c] = clone;
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        internal void SetParent(Transform value, bool keepWorld)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (keepWorld) {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set {
                if (parent == null) {
                    localPosition = value;
                } else {
                    Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                    Vector3 s = parent.lossyScale;
                    localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
                }
            }
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled {
            get => isEnabled;
            set {
                bool was = isActiveAndEnabled;
                isEnabled = value;
                if (was != isActiveAndEnabled && this is MonoBehaviour b) b.Toggled();
            }
        }

        internal bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c == this);

        /// <summary>OnEnable, once the scene is loaded and the behaviour is active.</summary>
        internal void Awaken()
        {
            if (awakened || !isActiveAndEnabled) return;
            awakened = true;
            Engine.Send(this, "OnEnable");
        }

        internal void Toggled()
        {
            if (!awakened) {
                if (Engine.running) Awaken();
            } else {
                Engine.Send(this, isActiveAndEnabled ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awakened = clone.started = false;
            return clone;
        }
    }

    public sealed class Coroutine
    {
        internal Component owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until;
        internal bool realtime, done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Counts real time, which timeScale does not affect.</summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }
}
