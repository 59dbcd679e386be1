// Stand-in for UnityEngine (audio, animation, particles, renderers, camera, canvas components): state kept, nothing played or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps what it was told to play. A clip with known length that doesn't loop ends after that much real time.</summary>
    public class AudioSource : Behaviour
    {
        bool m_playing, m_paused;
        float m_startedAt, m_playedBefore; // real time when (re)started, seconds played before a pause

        public AudioClip clip { get; set; }
        public float volume { get => m_volume; set => m_volume = Mathf.Clamp01(value); }
        float m_volume = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_paused) return false;
                if (!loop && clip != null && clip.length > 0f && Elapsed() >= clip.length) m_playing = false;
                return m_playing;
            }
        }

        float Elapsed() => m_playedBefore + (Time.realtimeSinceStartup - m_startedAt);

        public void Play()
        {
            if (clip == null) { m_playing = false; return; }
            m_playing = true; m_paused = false; m_playedBefore = 0f;
            m_startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { m_playing = false; m_paused = false; m_playedBefore = 0f; }

        public void Pause()
        {
            if (!m_playing || m_paused) return;
            m_playedBefore = Elapsed();
            m_paused = true;
        }

        public void UnPause()
        {
            if (!m_playing || !m_paused) return;
            m_paused = false;
            m_startedAt = Time.realtimeSinceStartup;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> m_triggers = new HashSet<string>();
        RuntimeAnimatorController m_controller;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_controller;
            set { m_controller = value; m_triggers.Clear(); }
        }

        /// <summary>The trigger stays set until a state consumes it; with no states here it stays set.</summary>
        public void SetTrigger(string name) => m_triggers.Add(name);
    }

    /// <summary>Plays and stops; no particles are made. Simulate advances its clock.</summary>
    public class ParticleSystem : Component
    {
        bool m_playing;
        public bool isPlaying => m_playing;
        public float time { get; private set; }

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!m_playing) { m_playing = true; time = 0f; }
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Play(false);
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            m_playing = false;
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Stop(false);
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) time = 0f;
            time += t;
            m_playing = false; // a simulated system is left paused, as Unity leaves it
            if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.Simulate(t, false, restart);
        }

        IEnumerable<ParticleSystem> ChildSystems()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
                if (!ReferenceEquals(p, this)) yield return p;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    /// <summary>An orthographic camera: screen pixels map to the world around the camera's position,
    /// 2 * orthographicSize world units over the screen height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera in an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Mathf.Max(1, Screen.height);
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width * 0.5f) * unit,
                               p.y + (position.y - Screen.height * 0.5f) * unit,
                               p.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }
}
