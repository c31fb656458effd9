/*
 * Turns pointer events on a UGUI element into single-delegate callbacks that receive the button's
 * GameObject. It shrinks the button on press and restores it on release with DOTween, and it plays
 * the chosen click sound after the click callback has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

///UGUI按钮通用事件处理脚本
public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
{
    //类型声明
    public delegate void VoidDelegate(GameObject go);
    //一系列事件
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    //同时支持多种音效
    public enum AudioType
    {
        None,
        Button,
        Button1,
        Button2


    }

    public void SetAudioType(AudioType _type)
    {
        m_audioType = _type;
    }

    /// <summary>
    /// Defaults to Button1. None matches no case in OnPointerClick, so it plays no sound.
    /// </summary>
    private AudioType m_audioType = AudioType.Button1;

    void OnEnable()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Tweens the scale to 0.9 over 0.3 seconds; OnPointerUp tweens it back to 1 over the same
        // time.
        transform.DOScale(0.9f, 0.3f);

        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.DOScale(1f, 0.3f);

        if (onUp != null)
        {
            onUp(gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }

        // The sound is chosen after onClick has run, so it still plays when the callback hides the
        // panel.
        switch(m_audioType)
        {
            case AudioType.Button:
                SEHAudioManager.Instance.PlayAudio("Button", false);
                break;
            case AudioType.Button1:
                SEHAudioManager.Instance.PlayAudio("Button1", false);
                break;
            case AudioType.Button2:
                SEHAudioManager.Instance.PlayAudio("Button2", false);
                break;
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
    }

    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        // Assignment replaces any earlier handler instead of adding to it, and passing null
        // removes it.
        onClick = vd;
    }

    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        onUp = vd;
    }
}
