// Stand-in for Unity's visual, audio and video parts: they keep the values the game sets so they
// can be read back; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class ParticleSystem : Component { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// One world unit per scale unit, centred on the transform.
        public Bounds bounds => new Bounds(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, 0));
    }

    public class SpriteMask : Behaviour { public Sprite sprite; }

    public class Animator : Behaviour
    {
        public string state;
        public List<string> triggers = new List<string>();
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer) => state = stateName;
        /// <summary>
        /// The layer and normalizedTime arguments are ignored in this stub, which only records the
        /// state name; Unity starts the state on that layer at that normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public static class RectTransformUtility
    {
        /// An orthographic camera centred on its transform, orthographicSize world units to half the screen's height.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            float unit = Screen.height / (2f * cam.orthographicSize);
            Vector3 d = worldPoint - cam.transform.position;
            return new Vector2(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;
        public int plays;
        public void Play() { isPlaying = true; plays++; }
        public void Pause() => isPlaying = false;
        public void UnPause() { if (clip != null) isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; plays++; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// This stub stores any name and always returns true; Unity's AudioMixer returns false for
        /// a parameter that is not exposed.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { public AudioMixer audioMixer; }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace Unity.Mathematics
{
    public struct quaternion
    {
        public static readonly quaternion identity = new quaternion();
        /// <summary>
        /// This stub converts every quaternion to Quaternion.identity; Unity.Mathematics carries
        /// the real rotation across.
        /// </summary>
        public static implicit operator UnityEngine.Quaternion(quaternion q) => UnityEngine.Quaternion.identity;
    }
}
