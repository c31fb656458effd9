// Stand-in for the Unity engine (not Unity's code): the one scene, its frames, messages, clones,
// trigger boxes and destroys, in the order the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> sRoots = new List<GameObject>();
        internal static readonly List<Object> sDestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(BoxCollider, BoxCollider)> sTouching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Walk(GameObject go, bool activeOnly, Action<GameObject> visit)
        {
            if (activeOnly && !go.mActiveSelf) return;
            visit(go);
            foreach (Transform child in go.transform.mChildren.ToArray()) Walk(child.gameObject, activeOnly, visit);
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in sRoots.ToArray()) Walk(root, true, list.Add);
            return list;
        }

        internal static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.mComponents) if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        internal static GameObject FindPath(string path)
        {
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject root in sRoots.ToArray())
            {
                if (root.name != rootName || !root.mActiveSelf) continue;
                Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        #region Life

        /// <summary>Awake then OnEnable for what became active, coroutines stopped for what did not stay.</summary>
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was)
                Walk(go, true, o => { foreach (Component c in o.mComponents.ToArray()) if (c is MonoBehaviour mb && o.activeInHierarchy) Enable(mb); });
            else if (was && !now)
                Walk(go, false, o => { foreach (Component c in o.mComponents) if (c is MonoBehaviour mb) Disable(mb); });
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.mActive) return;
            mb.mActive = true;
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.mActive) Send(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            mb.mActive = false;
            foreach (Coroutine c in sCoroutines) if (c.mOwner == mb) c.mDone = true;
        }

        internal static bool Send(MonoBehaviour mb, string message, params object[] args)
        {
            (Type, string, int) key = (mb.GetType(), message, args.Length);
            if (!sMethods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = key.Item1; t != null && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length == args.Length) { found = m; break; }
                sMethods[key] = found;
            }
            if (found != null) Invoke(() => found.Invoke(mb, args));
            return found != null;
        }

        /// <summary>As Unity's messages: a method that takes no parameter is called without the
        /// arguments.</summary>
        internal static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.mComponents.ToArray())
                if (c is MonoBehaviour mb && mb.mActive && mb.enabled && !Send(mb, message, args)) Send(mb, message);
        }

        /// <summary>As Unity does, an exception in a script is logged and the frame goes on.</summary>
        internal static bool Invoke(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Player.pErrors.Add(inner.ToString());
                Debug.LogError(inner);
                return false;
            }
        }

        #endregion

        #region Clone

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            else
            {
                sRoots.Add(copy);
                ActiveChanged(copy, false);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false) { tag = src.tag, mActiveSelf = src.mActiveSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            for (int i = 1; i < src.mComponents.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(src.mComponents[i].GetType());
                c.mGameObject = go;
                go.mComponents.Add(c);
                map[src.mComponents[i]] = c;
            }
            foreach (Transform child in src.transform.mChildren) CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        /// <summary>What Unity serializes: public and [SerializeField] fields, references inside the copy remapped.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (!(value is IList list)) return value;
            IList copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (value is Array) copy[i] = Remap(list[i], map);
                else copy.Add(Remap(list[i], map));
            }
            return copy;
        }

        #endregion

        #region Frame

        internal static void Step()
        {
            Time.Advance();
            List<MonoBehaviour> list = ActiveBehaviours();
            foreach (MonoBehaviour mb in list)
            {
                if (mb.mActive && mb.enabled && !mb.mStarted)
                {
                    mb.mStarted = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in list) if (mb.mActive && mb.enabled) Send(mb, "Update");
            foreach (Coroutine c in sCoroutines.ToArray()) if (!c.mDone && c.Ready) c.Step();
            sCoroutines.RemoveAll(c => c.mDone);
            foreach (MonoBehaviour mb in ActiveBehaviours()) if (mb.mStarted) Send(mb, "LateUpdate");
            Triggers();
            DestroyQueued();
            Input.EndFrame();
        }

        /// <summary>Two boxes that begin to overlap, one of them a trigger, tell both objects.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.mComponents) if (c is BoxCollider b) boxes.Add(b);
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    (BoxCollider, BoxCollider) pair = a.mId < b.mId ? (a, b) : (b, a);
                    touching.Add(pair);
                    if (!sTouching.Contains(pair)) entered.Add(pair);
                }
            sTouching = touching;
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                SendAll(a.gameObject, "OnTriggerEnter", b);
                SendAll(b.gameObject, "OnTriggerEnter", a);
            }
        }

        static void DestroyQueued()
        {
            Object[] queued = sDestroyQueue.ToArray();
            sDestroyQueue.Clear();
            foreach (Object o in queued)
            {
                if (o.mDestroyed) continue;
                if (o is GameObject go)
                {
                    go.transform.Detach();
                    Walk(go, false, x =>
                    {
                        foreach (Component c in x.mComponents) Destroyed(c);
                        x.mDestroyed = true;
                    });
                }
                else if (o is Component c)
                {
                    c.gameObject.mComponents.Remove(c);
                    Destroyed(c);
                }
                o.mDestroyed = true;
            }
        }

        static void Destroyed(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.mAwoken) Send(mb, "OnDestroy");
            }
            c.mDestroyed = true;
        }

        #endregion
    }
}
