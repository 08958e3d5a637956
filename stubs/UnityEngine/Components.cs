// Plain stand-in for the Unity engine (not Unity itself): camera, sound, renderers, textures,
// saved prefs, and the input that the host sets. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        // Set once the source has played, so that it can be seen.
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        Material mMaterial;
        public int sortingOrder;
        public Material material => mMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class Texture2D : Object { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, textureRect = rect, name = texture?.name };
    }

    public static class Resources
    {
        // Gives the texture of Resources/<path>.png beside the program, else null.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Texture2D { name = path } : null;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> mInts = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => mInts.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => mInts[key] = value;
        public static void DeleteAll() => mInts.Clear();
        // The host's part: what is saved, for showing it.
        public static IReadOnlyDictionary<string, int> saved => mInts;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        static readonly List<Touch> mTouches = new List<Touch>();
        static bool mMouse, mMouseDown, mMouseUp;

        public static int touchCount => mTouches.Count;
        public static Touch GetTouch(int index) => mTouches[index];
        public static bool GetMouseButton(int button) => button == 0 && mMouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mMouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mMouseUp;

        // The host's part: a finger goes down at x (Began, then Stationary while held).
        public static void Press(float x, float y) => mTouches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });

        // The host's part: the held finger nearest x lifts there (Ended for one frame).
        public static void Lift(float x)
        {
            int nearest = -1;
            for (int i = 0; i < mTouches.Count; i++)
            {
                if (mTouches[i].phase != TouchPhase.Ended && (nearest < 0 || Math.Abs(mTouches[i].position.x - x) < Math.Abs(mTouches[nearest].position.x - x)))
                {
                    nearest = i;
                }
            }
            if (nearest >= 0)
            {
                mTouches[nearest] = new Touch { position = new Vector2(x, mTouches[nearest].position.y), phase = TouchPhase.Ended };
            }
        }

        // The host's part: the left mouse button goes down or up.
        public static void SetMouse(bool down)
        {
            mMouseDown = down && !mMouse;
            mMouseUp = !down && mMouse;
            mMouse = down;
        }

        internal static void EndFrame()
        {
            mTouches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < mTouches.Count; i++)
            {
                mTouches[i] = new Touch { position = mTouches[i].position, phase = TouchPhase.Stationary };
            }
            mMouseDown = mMouseUp = false;
        }
    }
}
