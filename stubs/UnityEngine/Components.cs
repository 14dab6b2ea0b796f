// Stand-in for the game engine's drawing components (Renderer, SpriteRenderer, Animator, ParticleSystem, Camera), which only keep their state, and the Android Java bridge.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Keeps the parameters set; there are no states to play.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public string State { get; private set; }
        public void Play(string stateName) { State = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { State = stateName; }
        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public bool GetBool(string name) { return Parameters.TryGetValue(name, out var v) && v is bool b && b; }
    }

    /// <summary>Keeps whether it plays and the particles it was given.</summary>
    public sealed class ParticleSystem : Component
    {
        Particle[] m_Particles = new Particle[0];
        int m_MaxParticles = 1000;
        public bool isPlaying { get; private set; }
        public MainModule main { get { return new MainModule(this); } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) p.isPlaying = true; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.isPlaying = false; }
        /// <summary>
        /// Pauses only this system. The engine's Pause() pauses child systems too.
        /// </summary>
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// Clears only this system. The engine's Clear() clears child systems too.
        /// </summary>
        public void Clear() { m_Particles = new Particle[0]; }
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_Particles.Length);
            Array.Copy(m_Particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles = new Particle[Math.Min(size, m_MaxParticles)];
            Array.Copy(particles, m_Particles, m_Particles.Length);
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
        }
    }

    /// <summary>Screen and world points are the same here, so the conversions are the identity.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in FindObjectsOfType<Camera>()) { if (c.tag == "MainCamera") return c; if (first == null) first = c; }
                // When no camera is tagged MainCamera, this falls back to the first camera found.
                // The engine's Camera.main gives null in that case.
                return first;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    /// <summary>There is no Java runtime here: calls do nothing and a static object field reads as a fresh object.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(fieldName);
            return default(FieldType);
        }
        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy { }
}
