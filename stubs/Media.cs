// Stand-in for the Unity engine, not Unity's code: sound, drawing and animation reduced to the
// state that src/ and the start call; nothing is heard or drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool ignoreListenerPause;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound " + clip);
        }

        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Engine.Log("sound " + clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public enum FilterMode { Point }
    public enum ScaleMode { StretchToFill }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public FilterMode filterMode;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public void Apply() { }
    }

    public class Sprite : Object
    {
    }

    public class MovieTexture : Texture
    {
        public AudioClip audioClip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>Null for an empty name.</summary>
        public static Shader Find(string name) => string.IsNullOrEmpty(name) ? null : new Shader { name = name };

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        /// <summary>The name behind a property id.</summary>
        public static string PropertyName(int id) => ids.First(p => p.Value == id).Key;
    }

    public class Material : Object
    {
        public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Texture mainTexture;

        /// <summary>
        /// The shader argument is ignored and kept nowhere.
        /// </summary>
        public Material(Shader shader) { }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public bool enabled = true;

        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material => ownMaterial ?? (ownMaterial = new Material(null) { name = name + " (Instance)" });
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public static class RenderSettings
    {
        public static float fogDensity, ambientIntensity = 1;
        public static Color fogColor;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which gives the size of the actual window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Keeps what was drawn this frame, for the host to read.</summary>
    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add((image, color));
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
    }

    /// <summary>
    /// Parameters only. The methods that the clips call (animation events) are sent after their
    /// delays when a bool turns true or a trigger is set; see Engine.AddAnimationEvent.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly List<(string parameter, string method, float delay)> events = new List<(string, string, float)>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Play(name);
        }

        public void SetTrigger(string name) => Play(name);
        public void Rebind() => bools.Clear();

        void Play(string parameter)
        {
            foreach (var e in events) {
                if (e.parameter == parameter) Engine.StartCoroutine(this, Event(e.method, e.delay));
            }
        }

        IEnumerator Event(string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            gameObject.SendMessage(method);
        }
    }
}
