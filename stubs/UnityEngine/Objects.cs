// Stand-in for the Unity engine, not Unity itself: its objects, components and transforms, with only
// the members that the game's scripts call and that a host needs to build a scene in code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) {
            Engine.destroying.Add(obj);
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return base.Equals(other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override string ToString() {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
        }

        /// <summary>Awake runs at once.</summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method on every component of an active object that has it.</summary>
        public void SendMessage(string methodName, SendMessageOptions options) {
            if (!activeInHierarchy) return;
            foreach (Component component in components.ToArray()) {
                Engine.Send(component, methodName);
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>This object's components and its descendants', this object first.</summary>
        public T[] GetComponentsInChildren<T>() {
            List<T> found = new List<T>();
            AddInChildren(transform, found);
            return found.ToArray();
        }

        private static void AddInChildren<T>(Transform t, List<T> found) {
            foreach (Component component in t.gameObject.components) {
                if (component is T match) found.Add(match);
            }
            foreach (Transform child in t.children) {
                AddInChildren(child, found);
            }
        }
    }

    /// <summary>A parent carries its children's position; rotation and scale stay local.</summary>
    public class Transform : Component {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private float angle;

        private Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Shapes turn in their plane only: the angle about z, read back in 0..360 as Unity does.
        public Vector3 localEulerAngles {
            get { return new Vector3(0f, 0f, (angle % 360f + 360f) % 360f); }
            set { angle = value.z; }
        }

        public Quaternion localRotation {
            get { return Quaternion.Euler(0f, 0f, angle); }
            set { angle = (float)(System.Math.Atan2(value.z, value.w) * 360.0 / System.Math.PI); }
        }
    }

    public class MonoBehaviour : Component {
        /// <summary>Runs the routine to its first yield now; the engine resumes it after Update.</summary>
        public void StartCoroutine(IEnumerator routine) {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Holds its own materials from the start, as Unity's does once they are read.</summary>
    public class MeshRenderer : Component {
        public Material[] materials = { new Material() };
    }

    /// <summary>Records where its object has been, a point each frame, until cleared.</summary>
    public class TrailRenderer : Component {
        private readonly List<Vector3> points = new List<Vector3>();

        public int positionCount { get { return points.Count; } }

        public void Clear() {
            points.Clear();
        }

        void Update() {
            points.Add(transform.position);
        }
    }

    /// <summary>Plays a clip by printing its name.</summary>
    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) {
            System.Console.WriteLine("play " + clip.name);
        }
    }
}
