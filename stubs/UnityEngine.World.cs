// Stand-in for the Unity engine's input, camera, colliders, physics and renderers, which can't be had here: what the
// game's scripts call, plus the host side of the input (set for the next frame). Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    // Only mouse button 0 exists.
    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool pressMouse, releaseMouse, mouseHeld, mouseDown, mouseUp;

        // set by the host
        public static Vector3 mousePosition { get; set; } = new Vector3(Screen.width / 2f, Screen.height / 2f);
        public static bool anyKeyDown => keysDown.Count > 0 || mouseDown;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        // host side: down for the next frame only
        public static void PressKey(KeyCode key) => pressed.Add(key);

        // host side: the mouse button goes down or up in the next frame
        public static void SetMouseButton(bool down)
        {
            if (down) pressMouse = true;
            else releaseMouse = true;
        }

        internal static void NextFrame()
        {
            keysDown.Clear();
            keysDown.UnionWith(pressed);
            pressed.Clear();
            mouseDown = pressMouse;
            mouseUp = releaseMouse;
            mouseHeld = (mouseHeld || mouseDown) && !mouseUp;
            pressMouse = releaseMouse = false;
        }

        internal static void Clear()
        {
            pressed.Clear();
            keysDown.Clear();
            pressMouse = releaseMouse = mouseHeld = mouseDown = mouseUp = false;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    // An orthographic camera looking along z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.all)
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy) return camera;
                }
                return null;
            }
        }

        private float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }
    }

    // A collider is an upright box around its transform's world position plus its center.
    public abstract class Collider : Behaviour
    {
        public Vector3 center;

        internal abstract Vector3 extent { get; }
        internal Vector3 middle => transform.position + center;

        // the mouse hits it when the point is inside its outline seen along z
        internal bool Under(Vector3 point)
        {
            Vector3 gap = Gap(point);
            return gap.x <= 0 && gap.y <= 0;
        }

        internal bool Meets(Vector3 point, float radius)
        {
            Vector3 gap = Gap(point);
            gap = new Vector3(System.Math.Max(gap.x, 0), System.Math.Max(gap.y, 0), System.Math.Max(gap.z, 0));
            return gap.magnitude <= radius;
        }

        // how far the point lies outside the box on each axis (negative inside)
        private Vector3 Gap(Vector3 point)
        {
            Vector3 offset = point - middle, size = extent;
            return new Vector3(Mathf.Abs(offset.x) - size.x / 2, Mathf.Abs(offset.y) - size.y / 2, Mathf.Abs(offset.z) - size.z / 2);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 extent => size;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 extent => new Vector3(2 * radius, height, 2 * radius);
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.Colliders().FindAll(c => c.Meets(position, radius)).ToArray();
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
    }

    // Plays one burst of particles; nothing is simulated.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        // removes the particles
        public void Clear() => isPlaying = false;
    }
}
