// Stand-in for the Unity engine (not Unity's code): time, input, screen, log, application and
// gizmos, as the game's scripts read them; the player (Player.cs) drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float sTimeScale = 1;
        internal static int frameCount;
        internal static float sRealTime;

        /// <summary>1/60 s times timeScale each frame.</summary>
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get { return sTimeScale; } set { sTimeScale = value; } }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = sTimeScale / 60f;
            time += deltaTime;
            sRealTime += 1 / 60f;
        }
    }

    public enum KeyCode { A, B, D, S, W, Space, Escape }
    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    /// <summary>Set only by the player.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> sLastKeys = new HashSet<KeyCode>();
        internal static bool sMouse;
        static bool sLastMouse;
        internal static Vector3 sMousePosition;
        internal static Touch[] sTouches = new Touch[0];

        public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key) && !sLastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !sKeys.Contains(key) && sLastKeys.Contains(key); }
        /// <summary>
        /// Only button 0 is modelled. Buttons 1 and 2 always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && sMouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !sMouse && sLastMouse; }
        public static Vector3 mousePosition { get { return sMousePosition; } }
        public static int touchCount { get { return sTouches.Length; } }
        public static Touch[] touches { get { return sTouches; } }
        public static Touch GetTouch(int index) { return sTouches[index]; }

        internal static void EndFrame()
        {
            sLastKeys.Clear();
            sLastKeys.UnionWith(sKeys);
            sLastMouse = sMouse;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280×720, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static bool sQuit;

        /// <summary>Where saved data goes; the player may point it elsewhere.</summary>
        public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "SaveData");

        /// <summary>OnApplicationQuit to every behaviour, and the player's run ends.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Scene.ActiveBehaviours()) Scene.Send(mb, "OnApplicationQuit");
            sQuit = true;
        }
    }

    public static class LayerMask
    {
        static readonly string[] sLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Character" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(sLayers, layerName); }
    }

    /// <summary>Keeps what was drawn, for the player to list.</summary>
    public static class Gizmos
    {
        internal static readonly List<string> sLines = new List<string>();
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { sLines.Add("gizmo line " + from + " " + to); }
        public static void DrawWireSphere(Vector3 center, float radius) { sLines.Add("gizmo sphere " + center + " " + radius); }
    }
}
