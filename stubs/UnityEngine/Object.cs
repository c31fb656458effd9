// Stand-in for the Unity engine (not Unity's code): objects, components and their life, written
// from what this game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId;
        internal readonly int mId = ++sNextId;
        internal bool mDestroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.mDestroyed, bNull = b is null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && mDestroyed; }
        public override int GetHashCode() { return mId; }

        public static Object Instantiate(Object original) { return Scene.Clone(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Scene.Clone(original, parent); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj != null) Scene.sDestroyQueue.Add(obj); }

        /// <summary>One scene only: nothing to do.</summary>
        public static void DontDestroyOnLoad(Object obj) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.ActiveObjects())
                foreach (Component c in go.mComponents)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Scene.sRoots.Add(this); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            mIsAsset = isAsset;
            // Every object gets a RectTransform here, where Unity gives objects outside the UI a
            // plain Transform.
            RectTransform rt = new RectTransform();
            rt.mGameObject = this;
            mComponents.Add(rt);
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf || mDestroyed) return false;
                Transform p = transform.mParent;
                return p == null ? !mIsAsset && Scene.sRoots.Contains(this) : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == mActiveSelf) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            Scene.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.mGameObject = this;
            mComponents.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Scene.Enable(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents) if (c is T t) return t;
            return default(T);
        }

        internal T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in mComponents) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Active scene objects; a name with '/' is a path from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/")) return Scene.FindPath(name);
            foreach (GameObject go in Scene.ActiveObjects()) if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

        /// <summary>This object's and its active children's components.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Scene.Walk(mGameObject, true, go => { foreach (Component c in go.mComponents) if (c is T t) found.Add(t); });
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mActive;

        /// <summary>
        /// The routine starts even on an inactive object. Unity refuses to start a coroutine there
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine, this);
            c.Step();
            if (!c.mDone) Scene.sCoroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) { routine.mDone = true; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// No Awake or OnEnable is called on the new instance, as Unity would.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    /// <summary>A started coroutine: null or a number waits a frame, WaitForSeconds scaled time,
    /// a Coroutine its end.</summary>
    public sealed class Coroutine
    {
        readonly IEnumerator mRoutine;
        internal readonly MonoBehaviour mOwner;
        internal bool mDone;
        object mWait;
        float mResumeAt;
        int mSteppedFrame;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) { mRoutine = routine; mOwner = owner; }

        internal bool Ready
        {
            get
            {
                if (mSteppedFrame == Time.frameCount) return false;
                if (mWait is WaitForSeconds) return Time.time >= mResumeAt;
                if (mWait is Coroutine c) return c.mDone;
                return true;
            }
        }

        internal void Step()
        {
            mSteppedFrame = Time.frameCount;
            if (!Scene.Invoke(() => mDone = !mRoutine.MoveNext()) || mDone) { mDone = true; return; }
            mWait = mRoutine.Current;
            if (mWait is WaitForSeconds w) mResumeAt = Time.time + w.mSeconds;
        }
    }
}
