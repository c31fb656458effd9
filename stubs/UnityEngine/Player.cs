// Stand-in for the Unity player, the host side (not a Unity API): it runs frames, holds keys, the
// mouse and touches, sends pointer events and Android's messages, and lists the active objects
// as its screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>The exceptions that scripts threw, as Unity logs them.</summary>
        public static readonly List<string> pErrors = new List<string>();
        public static bool pHasQuit { get { return Application.sQuit; } }

        public static void SetDataPath(string path) { Application.persistentDataPath = path; }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Scene.Step();
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.sKeys.Add(key);
            else Input.sKeys.Remove(key);
        }

        /// <summary>Holds the key for that many frames, then releases it for one.</summary>
        public static void Key(KeyCode key, int frames)
        {
            SetKey(key, true);
            Frame(frames);
            SetKey(key, false);
            Frame();
        }

        public static void SetMouse(bool held, Vector3 position)
        {
            Input.sMouse = held;
            Input.sMousePosition = position;
        }

        /// <summary>Left mouse held, moving from one point to the other over that many frames, then released for one.</summary>
        public static void Drag(Vector3 from, Vector3 to, int frames)
        {
            for (int i = 1; i <= frames; i++)
            {
                SetMouse(true, Vector3.Lerp(from, to, i / (float)frames));
                Frame();
            }
            SetMouse(false, to);
            Frame();
        }

        public static void SetTouches(params Touch[] touches) { Input.sTouches = touches; }

        /// <summary>The active object at that full path.</summary>
        public static GameObject Find(string path)
        {
            return Scene.FindPath(path) ?? throw new ArgumentException("no active object " + path);
        }

        /// <summary>Pointer down on the object, that many frames, then up and click.</summary>
        public static void Press(string path, int frames = 0)
        {
            GameObject go = Find(path);
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) Scene.Invoke(() => h.OnPointerDown(data));
            Frame(frames);
            foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) Scene.Invoke(() => h.OnPointerUp(data));
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) Scene.Invoke(() => h.OnPointerClick(data));
        }

        /// <summary>As Android's UnitySendMessage does.</summary>
        public static void SendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
            Scene.SendAll(go, method, arg);
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Scene.ActiveBehaviours()) Scene.Send(mb, "OnApplicationFocus", focus);
        }

        /// <summary>The active objects under the path (all when null): path, position, text, fill,
        /// what plays; then the gizmo lines.</summary>
        public static List<string> Screen(string path = null)
        {
            List<string> lines = new List<string>();
            IEnumerable<GameObject> roots = path == null ? Scene.sRoots.ToArray() : new[] { Find(path) };
            foreach (GameObject root in roots) Scene.Walk(root, true, go => lines.Add(Describe(go)));
            Gizmos.sLines.Clear();
            foreach (MonoBehaviour mb in Scene.ActiveBehaviours()) Scene.Send(mb, "OnDrawGizmos");
            lines.AddRange(Gizmos.sLines);
            return lines;
        }

        static string Describe(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.mParent; t != null; t = t.mParent) path = t.name + "/" + path;
            string line = path + " at " + go.transform.position;
            foreach (Component c in go.mComponents)
            {
                if (c is Text text) line += " \"" + text.text + "\"";
                else if (c is Image image && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture);
                else if (c is AudioSource audio && audio.isPlaying) line += " playing " + audio.clip.name + (audio.mute ? " muted" : "");
            }
            return line;
        }
    }
}
