// Stand-in for the Unity engine, not Unity's code: art, sound and UI placeholders that draw and sound
// nothing; AudioSource says on the console what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) => this.name = name; }
    public class Material : Object { public Material(string name) => this.name = name; }
    public class AudioClip : Object { public AudioClip(string name) => this.name = name; }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, isPlaying;
        public float volume = 1f, spatialBlend;

        public void Play()
        {
            isPlaying = true;
            Debug.Log($"[sound] {clip?.name}{(loop ? ", looping" : "")}, volume {volume}");
        }

        /// <summary>Plays over whatever this source is playing, without replacing its clip.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) =>
            Debug.Log($"[sound] {oneShot.name}, once, volume {volume * volumeScale}");
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue = 1f, value;
    }

    /// <summary>Its object's name is its label.</summary>
    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }
}
