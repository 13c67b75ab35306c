// A stand-in for the Unity engine, not Unity: immediate-mode GUI with no renderer; each call of a frame is recorded.
using System.Collections.Generic;
using System.Globalization;
using Matrix4x4 = System.Numerics.Matrix4x4;

namespace UnityEngine {
    public enum ScaleMode { StretchToFill, ScaleToFit, ZoomToFit }

    public class GUIStyleState {
        public Texture2D background;
    }

    public class GUIStyle {
        public Font font;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
    }

    public class GUISkin : Object {
        public Font font;
        public GUIStyle horizontalScrollbar = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
    }

    public static class GUI {
        // What the last frame drew, in order.
        public static readonly List<string> drawn = new List<string>();
        public static GUISkin skin;
        public static Matrix4x4 matrix = Matrix4x4.Identity;

        internal static void BeginFrame() {
            drawn.Clear();
            matrix = Matrix4x4.Identity;
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        }
        internal static void Record(string what, Rect r) => drawn.Add(what + " " + r);

        // Where mouse button 0 went down in this frame, in GUI coordinates (origin at the top left).
        internal static bool Pressed(Rect r, out Vector2 at) {
            at = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            return Input.GetMouseButtonDown(0) && r.Contains(at);
        }

        /// <summary>
        /// Only records the call. scaleMode, alphaBlend and imageAspect are ignored and nothing is
        /// drawn, whereas Unity draws the texture scaled by scaleMode.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            Record("texture " + image?.name, position);

        public static bool Button(Rect position, Texture image) {
            Record("button " + image?.name, position);
            return Pressed(position, out _);
        }

        public static void Label(Rect position, string text, GUIStyle style) => Record("label \"" + text + "\"", position);

        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) {
            if (Pressed(position, out Vector2 at))
                value = System.Math.Clamp(leftValue + (at.x - position.x) / position.width * (rightValue - leftValue), leftValue, rightValue - size);
            Record(string.Format(CultureInfo.InvariantCulture, "scrollbar {0:F2} of {1:F2}", value, rightValue - size), position);
            return value;
        }
    }

    public sealed class GUILayoutOption {
    }

    // Places its controls one under the other from its area's corner.
    public static class GUILayout {
        public const float rowHeight = 30;
        static Rect area;
        static int row;

        public static void BeginArea(Rect screenRect) { area = screenRect; row = 0; }
        public static void EndArea() => BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        /// <summary>
        /// Returns scrollPosition unchanged and ignores the options, unlike Unity, which opens a
        /// scroll view whose position follows the user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        /// <summary>
        /// The width and height are ignored, so these options change nothing here, unlike Unity,
        /// where they fix the control's size.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();

        static Rect Next() => new Rect(area.x, area.y + rowHeight * row++, area.width, rowHeight);

        public static void Label(string text) => GUI.Record("label \"" + text + "\"", Next());

        public static bool Toggle(bool value, string text) {
            Rect r = Next();
            if (GUI.Pressed(r, out _)) value = !value;
            GUI.Record("toggle \"" + text + "\" " + (value ? "on" : "off"), r);
            return value;
        }
    }

    public static class GUIUtility {
        public static void RotateAroundPivot(float angle, Vector2 pivot) {
            System.Numerics.Vector2 p = new System.Numerics.Vector2(pivot.x, pivot.y);
            GUI.matrix = Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad, new System.Numerics.Vector3(p, 0)) * GUI.matrix;
        }
    }
}
