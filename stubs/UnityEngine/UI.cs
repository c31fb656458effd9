// Stand-in for Unity's UI, EventSystems and the one DOTween call (not their code): what the
// game's scripts use.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Nothing is animated: the scale is set at once.</summary>
        public static void DOScale(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(endValue, endValue, endValue);
        }
    }
}
