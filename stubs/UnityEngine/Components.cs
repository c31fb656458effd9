// Stand-in for the Unity engine (not Unity's code): the built-in components and assets the game's
// scripts use. Nothing is drawn or heard; the player lists what plays.
using System;

namespace UnityEngine
{
    public class Collider : Component { }

    /// <summary>An axis-aligned box: scaled with its object, rotation ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 WorldCenter { get { return transform.position + Vector3.Multiply(transform.lossyScale, center); } }

        internal Vector3 HalfSize
        {
            get
            {
                Vector3 s = Vector3.Multiply(transform.lossyScale, size) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = WorldCenter - other.WorldCenter, h = HalfSize + other.HalfSize;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active box the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject go in Scene.ActiveObjects())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null) continue;
                Vector3 c = box.WorldCenter, h = box.HalfSize;
                float tMin = 0, tMax = nearest;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
                for (int i = 0; i < 3 && tMin <= tMax; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) tMin = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                // tMin starts at 0, so a ray whose origin is inside a box hits that box. Unity's
                // Raycast does not detect a collider the ray starts inside.
                if (tMin > tMax) continue;
                nearest = tMin;
                hitInfo.transform = go.transform;
            }
            return hitInfo.transform != null;
        }
    }

    public enum CameraClearFlags { Skybox, Color }

    /// <summary>A screen pixel is a world unit in the camera's x/y, the screen's centre on the camera.</summary>
    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public RenderTexture targetTexture;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z);
        }

        /// <summary>
        /// The ray always points along world +z and ignores the camera's rotation, unlike Unity,
        /// which casts along the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        /// <summary>The point less the screen's centre.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f);
            return true;
        }
    }

    public class Animator : Behaviour { }
    public class AudioListener : Behaviour { }

    /// <summary>Plays from Play until its clip's length has passed (real time), or while it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        public float pitch = 1;
        public bool mute;
        float mStart = -1, mPausedAt = -1;

        public bool isPlaying
        {
            // Pitch is ignored, so a clip lasts its length at any pitch. In Unity a higher pitch
            // ends it sooner.
            get { return mStart >= 0 && mPausedAt < 0 && clip != null && (loop || Time.sRealTime - mStart < clip.length); }
        }

        public void Play() { mStart = Time.sRealTime; mPausedAt = -1; }
        public void Stop() { mStart = -1; mPausedAt = -1; }
        public void Pause() { if (isPlaying) mPausedAt = Time.sRealTime; }

        public void UnPause()
        {
            if (mPausedAt < 0) return;
            mStart += Time.sRealTime - mPausedAt;
            mPausedAt = -1;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public enum RenderTextureFormat { ARGB32 }

    public class RenderTexture : Texture
    {
        public int width, height;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
        public bool Create() { return true; }
        public void Release() { }
    }
}
