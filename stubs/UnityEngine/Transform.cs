// Stand-in for the Unity engine (not Unity's code): the transform every object has, a
// RectTransform so that UI code finds one everywhere.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        /// <summary>A path of child names; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.mChildren.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Detach();
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
            }
            Scene.ActiveChanged(gameObject, was);
        }

        internal void Detach()
        {
            if (mParent != null) mParent.mChildren.Remove(this);
            else Scene.sRoots.Remove(gameObject);
            mParent = null;
        }

        internal void Attach(Transform p)
        {
            mParent = p;
            if (p != null) p.mChildren.Add(this);
            else Scene.sRoots.Add(gameObject);
        }

        internal virtual void CopyFrom(Transform other)
        {
            mLocalPosition = other.mLocalPosition;
            mLocalRotation = other.mLocalRotation;
            mLocalScale = other.mLocalScale;
        }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
        public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
        internal Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Multiply(mParent.lossyScale, mLocalScale); } }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.position + mParent.rotation * Vector3.Multiply(mParent.lossyScale, mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : Vector3.Divide(mParent.rotation.Inverse() * (value - mParent.position), mParent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : mParent.rotation.Inverse() * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulers); }

        /// <summary>Moves in its own space.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Here this is just localPosition; in Unity it is measured from the anchors' reference
        /// point, not the parent's pivot.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        /// <summary>
        /// This rect is always centred, as if the pivot were (0.5, 0.5); in Unity its position
        /// follows the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            sizeDelta = ((RectTransform)other).sizeDelta;
        }
    }
}
