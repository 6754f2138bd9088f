// Stand-in for what the engine draws and plays (UnityEngine, UnityEngine.UI): sprites, renderers,
// animators, particles, text and sound are plain data here. Each records what it was told to show or
// play, so that a host or a test can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An image asset; here only its name.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : default;
    }

    public class Renderer : Component
    {
        private bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>Every trigger set and state played, in order.</summary>
        public readonly List<string> triggers = new List<string>();
        public float speed = 1f;

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void Play(string stateName) => triggers.Add(stateName);
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) => triggers.Add(stateName);
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    /// <summary>An animator's state machine asset; here only its name.</summary>
    public class RuntimeAnimatorController : Object { }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>A sound asset; here only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f;

        /// <summary>The names of the clips played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; played.Add(clip?.name); }
        public void PlayOneShot(AudioClip c) => played.Add(c?.name);
        public void Stop() => isPlaying = false;
        public float pitch = 1f;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public float lineSpacing = 1f;

        /// <summary>The height the text needs: one line of fontSize per line of the text.</summary>
        public float preferredHeight => string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length * fontSize * lineSpacing;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
