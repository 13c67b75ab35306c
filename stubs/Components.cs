// A stand-in for the Unity engine, not Unity: the components, assets and services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public int cullingMask = -1;

        // The ray from the camera through a point of the screen (origin at the bottom left).
        public Ray ScreenPointToRay(Vector3 p) {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * tan, 1);
            Vector3 d = transform.rotation * local;
            return new Ray(transform.position, Vector3.From(System.Numerics.Vector3.Normalize(d.num)));
        }
    }

    public class Collider : Component {
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics {
        // The nearest sphere collider that the ray meets within the distance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
            hit = new RaycastHit();
            foreach (SphereCollider s in Engine.Components<SphereCollider>()) {
                System.Numerics.Vector3 oc = ray.origin.num - s.transform.position.num;
                float b = System.Numerics.Vector3.Dot(oc, ray.direction.num);
                float disc = b * b - (oc.LengthSquared() - s.radius * s.radius);
                if (disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0) t = -b + MathF.Sqrt(disc);
                if (t < 0 || t > distance || (hit.collider != null && t >= hit.distance)) continue;
                hit.collider = s;
                hit.distance = t;
            }
            return hit.collider != null;
        }
    }

    public class AnimationState {
        public string name;
        public float time, speed = 1, weight, length;
        public int layer;
        public bool enabled;
        bool moves;
        Vector3 fromPosition, toPosition;
        Quaternion fromRotation, toRotation;

        // A clip that carries its object from one pose to another over its length.
        public void SetPath(Vector3 fromPosition, Quaternion fromRotation, Vector3 toPosition, Quaternion toRotation) {
            moves = true;
            this.fromPosition = fromPosition; this.fromRotation = fromRotation;
            this.toPosition = toPosition; this.toRotation = toRotation;
        }

        internal void Advance(Transform t, float dt) {
            if (!enabled) return;
            // Time always clamps to the clip's ends; in Unity the state's wrap mode decides
            // whether it loops, clamps or stops.
            time = Math.Clamp(time + speed * dt, 0, length);
            if (!moves || weight <= 0) return;
            float f = length > 0 ? time / length : 0;
            t.localPosition = Vector3.Lerp(fromPosition, toPosition, f);
            t.localRotation = Quaternion.Slerp(fromRotation, toRotation, f);
        }
    }

    public class Animation : Behaviour, IEnumerable {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public AnimationState AddClip(string name, float length) {
            AnimationState s = new AnimationState { name = name, length = length };
            states.Add(s);
            return s;
        }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        internal void Advance(float dt) { foreach (AnimationState s in states) s.Advance(transform, dt); }
    }

    public class AudioSource : Behaviour {
        public float volume = 1, time;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Time never advances while playing here, unlike Unity, where it moves on as the source
        /// plays.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0; }
    }

    public class GUITexture : Behaviour {
        public Rect pixelInset;
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class Texture : Object {
    }

    public class Texture2D : Texture {
    }

    public class Font : Object {
    }

    public class TextAsset : Object {
        public string text;
    }

    public static class Screen {
        /// <summary>
        /// A fixed size, unlike Unity, which reports the real display.
        /// </summary>
        public static int width = 2048, height = 1536;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
        public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
    }

    public static class Input {
        static bool mouseDown;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int i) => touches[i];
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        // The touches of the coming frame; one that begins also presses mouse button 0 at its place.
        public static void SetTouches(params Touch[] frame) {
            touches = frame;
            mouseDown = false;
            foreach (Touch t in frame) {
                if (t.phase != TouchPhase.Began || mouseDown) continue;
                mouseDown = true;
                mousePosition = new Vector3(t.position.x, t.position.y, 0);
            }
        }
    }

    // Kept for the process, across level loads.
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application {
        public static void LoadLevel(int level) => Engine.Request(level);
        /// <summary>
        /// This loads at the end of the current frame, like LoadLevel; Unity loads an async level
        /// in the background over later frames.
        /// </summary>
        public static void LoadLevelAsync(int level) => Engine.Request(level);
        /// <summary>
        /// Only prints the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class QualitySettings {
        static int level;
        /// <summary>
        /// Only stores the index and ignores the second argument.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }
}
