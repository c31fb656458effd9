using UnityEngine;

/// <summary>
/// Category passed to the audio manager for a clip.
/// </summary>
public enum AudioType 
{
    BackGround,         //背景音乐
    Sound,           //提示音效
}
