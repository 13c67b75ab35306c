// A stand-in for the Unity engine, not Unity: objects, components, transforms, and the loop that loads levels and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        /// <summary>
        /// Compares by reference only; Unity's Object also treats a destroyed object as equal to
        /// null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        // A new object belongs to the scene that is being built.
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }
        public T AddComponent<T>() where T : Component, new() {
            T c = new T { name = name, gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Renderer renderer => GetComponent<Renderer>();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Camera camera => gameObject.GetComponent<Camera>();
        public Animation animation => gameObject.GetComponent<Animation>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Vector3 position {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value + parent.position * -1);
        }
        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }
        public Vector3 localEulerAngles {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
    }

    // What the engine does between the scripts: loading levels, and the frame.
    public static class Engine {
        /// <summary>
        /// Every frame advances a fixed thirtieth of a second, unlike Unity's measured frame time.
        /// </summary>
        public const float frameTime = 1 / 30f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static int requestedLevel = -1;

        // Builds a level's objects; the start supplies it.
        public static Action<int> levelBuilder;

        public static IEnumerable<T> Components<T>() where T : Component => scene.SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Request(int level) => requestedLevel = level;

        public static void LoadLevel(int level) {
            scene.Clear();
            levelBuilder(level);
            IEnumerable<MonoBehaviour> behaviours = Components<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours) Call(b, "Main");
            foreach (MonoBehaviour b in behaviours) Call(b, "Start");
        }

        // Runs one frame; answers whether a level was loaded after it.
        public static bool Frame() {
            foreach (MonoBehaviour b in Components<MonoBehaviour>()) Call(b, "Update");
            foreach (Animation a in Components<Animation>()) a.Advance(frameTime);
            foreach (MonoBehaviour b in Components<MonoBehaviour>()) Call(b, "LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once a frame, whereas Unity may call it several times, once per GUI
            // event.
            foreach (MonoBehaviour b in Components<MonoBehaviour>()) Call(b, "OnGUI");
            if (requestedLevel < 0) return false;
            int level = requestedLevel;
            requestedLevel = -1;
            LoadLevel(level);
            return true;
        }

        // Calls a behaviour's public method by its name, as the engine finds them.
        public static bool Call(MonoBehaviour b, string method, params object[] args) {
            // Only public methods are found, unlike Unity, which also calls non-public methods
            // such as Start and Update.
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null || !b.enabled) return false;
            m.Invoke(b, args);
            return true;
        }
    }
}
