// Stand-in for the game engine's static services (the engine can't be had here): time, input,
// physics queries, assets and saved prefs. Input and events are set by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// Keys pressed this frame; cleared when the frame ends.
        /// </summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
    }

    public enum EventType
    {
        MouseDown,
        MouseUp,
        MouseDrag
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 mousePosition;
    }

    public struct LayerMask
    {
        /// <summary>
        /// No layer names are set up here, so the mask is empty.
        /// </summary>
        public static int GetMask(params string[] layerNames) { return 0; }
    }

    /// <summary>
    /// Queries work from collider positions; what needs geometry reports no hit.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled && go.activeInHierarchy && Vector3.Distance(go.transform.position, position) <= radius)
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// There is no art here: each load gives a blank asset named by its path.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            T asset = Activator.CreateInstance<T>();
            asset.name = path;
            return asset;
        }
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    public static class Debug
    {
        public static void Log(object message) { }
    }
}
