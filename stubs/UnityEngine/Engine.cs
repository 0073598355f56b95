// Stand-in for the Unity engine, not Unity itself: the player loop, input, camera, 2D raycasts and the
// host's effects (a log, a clip played, a url opened, a scene loaded, a gizmo drawn), each printed as
// one line on standard output. Engine is the host's side: the one open scene and its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Not in Unity: what a host uses to play the scene. Its state is global, like the engine's.
    /// </summary>
    public static class Engine {
        public const float FrameTime = 1f / 60f;

        /// <summary>Every object of the open scene, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;
        private static GameObject pressed;

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
        }

        /// <summary>Drops every object and starts again at time 0 with no input.</summary>
        public static void NewScene() {
            foreach (GameObject go in objects) {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            frame = 0;
            pressed = null;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Reset();
            SceneManagement.SceneManager.active = 0;
        }

        /// <summary>Plays one frame in Unity's order.</summary>
        public static void Frame() {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Input.NextFrame();

            if (Input.GetMouseButtonDown(0)) {
                pressed = UnderMouse();
                pressed?.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0)) {
                if (pressed != null && UnderMouse() == pressed) {
                    pressed.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
                }
                pressed = null;
            }

            // What Start adds waits for the next frame, as it would not be started yet.
            List<Component> live = Live();
            foreach (Component c in live) {
                if (!c.started && c.gameObject.activeInHierarchy) {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            foreach (Component c in live) {
                if (c.started && c.gameObject.activeInHierarchy) Send(c, "Update");
            }

            foreach (Routine r in routines.ToArray()) {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
                    routines.Remove(r);
                } else if (r.frame < frame && Time.time >= r.due) {
                    routines.Remove(r);
                    Step(r);
                }
            }

            foreach (Object o in destroying.ToArray()) {
                if (o is Component c) {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                } else if (o is GameObject go) {
                    Remove(go);
                }
            }
            destroying.Clear();
        }

        /// <summary>Sends OnDrawGizmos to every active object, as the editor's scene view does.</summary>
        public static void DrawGizmos() {
            foreach (GameObject go in objects.ToArray()) {
                go.SendMessage("OnDrawGizmos", SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Send(Component component, string message) {
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Runs the routine to its next yield and waits for what it yielded.</summary>
        internal static void Step(Routine r) {
            if (!r.body.MoveNext()) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.due = wait == null ? 0f : Time.time + wait.seconds;
            r.frame = frame;
            routines.Add(r);
        }

        private static List<Component> Live() {
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects.ToArray()) live.AddRange(go.components);
            return live;
        }

        /// <summary>The nearest object whose collider is under the mouse.</summary>
        private static GameObject UnderMouse() {
            GameObject nearest = null;
            foreach (RaycastHit2D hit in Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero)) {
                if (nearest == null || hit.collider.transform.position.z < nearest.transform.position.z) {
                    nearest = hit.collider.gameObject;
                }
            }
            return nearest;
        }

        private static void Remove(GameObject go) {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent = null;
            objects.Remove(go);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// The host sets the mouse (screen pixels), whether its left button is held, and the touches of
    /// the frame. As Unity's mouse simulation does, a first touch moves the mouse and holds its button.
    /// </summary>
    public static class Input {
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        public static Touch[] touches = new Touch[0];
        private static bool held, down, up;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) {
            return touches[index];
        }

        public static bool GetMouseButton(int button) {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && up;
        }

        internal static void NextFrame() {
            if (touches.Length > 0) {
                mousePosition = touches[0].position;
                mouseButtonHeld = touches[0].phase != TouchPhase.Ended;
            }
            down = mouseButtonHeld && !held;
            up = held && !mouseButtonHeld;
            held = mouseButtonHeld;
        }

        internal static void Reset() {
            mousePosition = Vector3.zero;
            mouseButtonHeld = held = down = up = false;
            touches = new Touch[0];
        }
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;
    }

    /// <summary>Orthographic only: the screen's height spans twice orthographicSize.</summary>
    public class Camera : Component {
        public float orthographicSize = 5f;
        public int pixelWidth = 1000;
        public int pixelHeight = 1000;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null) return camera;
                }
                return null;
            }
        }

        /// <summary>The point's z is its distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (point.x - pixelWidth / 2f) * unit, eye.y + (point.y - pixelHeight / 2f) * unit, eye.z + point.z);
        }

        public Ray ScreenPointToRay(Vector3 point) {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(point.x, point.y, 0f)), direction = new Vector3(0f, 0f, 1f) };
        }
    }

    public abstract class Collider2D : Component {
        public abstract bool OverlapPoint(Vector2 point);
    }

    /// <summary>A box of size times the object's scale, centred on the object.</summary>
    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;

        public override bool OverlapPoint(Vector2 point) {
            Vector3 centre = transform.position, scale = transform.localScale;
            return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2f && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2f;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
    }

    public static class Physics2D {
        /// <summary>
        /// The colliders of active objects that hold origin. The scripts cast only from an orthographic
        /// camera, whose rays run along z, so the 2D direction is zero and is not followed.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject go in Engine.objects) {
                Collider2D collider = go.GetComponent<Collider2D>();
                if (go.activeInHierarchy && collider != null && collider.OverlapPoint(origin)) {
                    hits.Add(new RaycastHit2D { collider = collider });
                }
            }
            return hits.ToArray();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        /// <summary>Unity draws it in the editor's scene view only; here it draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application {
        /// <summary>The stand-in only plays.</summary>
        public static bool isPlaying { get { return true; } }

        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Gizmos {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius) {
            Console.WriteLine("gizmo sphere " + center + " radius " + radius + " " + color);
        }

        public static void DrawWireSphere(Vector3 center, float radius) {
            Console.WriteLine("gizmo wire sphere " + center + " radius " + radius + " " + color);
        }

        public static void DrawLine(Vector3 from, Vector3 to) {
            Console.WriteLine("gizmo line " + from + " to " + to + " " + color);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    /// <summary>There are no scene files here: loading one makes it active and says so.</summary>
    public static class SceneManager {
        internal static int active;

        public static Scene GetActiveScene() {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex) {
            active = sceneBuildIndex;
            Console.WriteLine("LoadScene " + sceneBuildIndex);
        }
    }
}
