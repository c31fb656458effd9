/*
 * Creates an audio manager on first use and keeps it across scene loads. Clips are loaded from
 * Resources under "Audio/<name>", and each clip name gets its own child GameObject with an
 * AudioSource. The resulting SEHAudioUnit is kept in AudioDic, so later calls can replay, stop,
 * mute or retune the sound by name. AdvanceResLoad fills a clip cache from
 * AudioNameDef.s_PreLoadName, and PlayAudio checks that cache before calling Resources.Load. Bulk
 * operations pick units by their AudioType. The same file also holds BMGlyph, a serializable
 * bitmap-font glyph record with a flat kerning list and a trim helper.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SEHAudioManager : MonoBehaviour
{
    //为了线程安全 加一个把柄
    private static object mLock = new object();
    /// <summary>
    /// Set only by the Instance getter. PlayAudio parents new sources under this instance's
    /// transform, so callers should go through Instance.
    /// </summary>
    private static SEHAudioManager mInstance = null;

    /// <summary>
    /// Refers to the same array as AudioNameDef.s_PreLoadName. The list shown there is empty, so
    /// AdvanceResLoad loads nothing until names are added to it.
    /// </summary>
    private string[] mPreLoadName = AudioNameDef.s_PreLoadName;//引用声音名字定义类的 需要预加载的 声音名字

    //预加载的声音
    private Dictionary<string, AudioClip> mDicPreLoad = new Dictionary<string, AudioClip>();

    /// <summary>
    /// 声音存储
    /// </summary>
    private Dictionary<string, SEHAudioUnit> AudioDic = new Dictionary<string, SEHAudioUnit>();

    /// <summary>
    /// 单例实现 如果是空 就进行创建物体 然后初始化
    /// </summary>
    public static SEHAudioManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (null == mInstance)
                {
                    GameObject temp = new GameObject("SEHAudioManager");
                    mInstance = temp.AddComponent<SEHAudioManager>();
                    // Must run after AddComponent has set mInstance, because Init reads mInstance
                    // to add the AudioListener.
                    Init();
                    // Keeps the manager and every child audio object alive across scene loads, so
                    // the entries in AudioDic keep pointing at live sources.
                    DontDestroyOnLoad(temp);
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// 初始化函数
    /// </summary>
    private static void Init()
    {
        //添加听音源
        mInstance.gameObject.AddComponent<AudioListener>();
    }

    /// <summary>
    /// 预先加载声音 在游戏登录界面进行调用
    /// </summary>
    public void AdvanceResLoad()
    {
        for (int i = 0, l = mPreLoadName.Length; i < l; i++)
        {
            // Names that are already cached are skipped, so calling this more than once does no
            // extra loading.
            if (mDicPreLoad.ContainsKey(mPreLoadName[i])) continue;
            //有些类型是不需要预加载的 而大的声音如背景 只能进行预加载 不能进行动态加载  
            AudioClip audio = Resources.Load<AudioClip>(string.Format("Audio/{0}", mPreLoadName[i]));
            // A missing clip is logged and left out of the cache, so PlayAudio will try
            // Resources.Load again for that name.
            if (audio == null)
            {
                Debug.LogError("没有这个声音 = " + mPreLoadName[i]);
            }
            else
            {
                mDicPreLoad.Add(mPreLoadName[i], audio);
            }
        }

    }

    /// <summary>
    /// 播放音乐/短音 默认是音效 默认播放一次
    /// </summary>
    public SEHAudioUnit PlayAudio(string audioId, bool loop = false, bool isPlayOnAwake = true, AudioType type = AudioType.Sound)
    {
        SEHAudioUnit tempUnit = null;
        // Each audioId gets one AudioSource for as long as its entry exists, and later calls reuse
        // it. On those later calls loop, isPlayOnAwake and type do not change the source, but type
        // still chooses the mute rule below.
        if (!AudioDic.ContainsKey(audioId))
        {
            AudioClip clip = null;
            //先从预加载中找取 找取不到 就使用动态加载
            if (mDicPreLoad.ContainsKey(audioId))
            {
                clip = mDicPreLoad[audioId];
            }
            else
            {
                clip = Resources.Load<AudioClip>(string.Format("Audio/{0}", audioId));
            }
            if (clip == null)
            {
                Debug.LogError("没有这个声音 = " + audioId);
                // Nothing is registered when the clip is missing, so the next call tries to load
                // it again. Callers must handle null.
                return null;
            }
            // For example, audioId "pz1" gives a child object named "Audio_pz1".
            GameObject audioObj = new GameObject(string.Format("Audio_{0}", audioId));
            //添加循环音源
            audioObj.transform.parent = mInstance.transform;
            audioObj.transform.localPosition = Vector3.zero;

            AudioSource source = audioObj.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.playOnAwake = isPlayOnAwake;
            // Play is called here whatever isPlayOnAwake is.
            source.Play();
            tempUnit = new SEHAudioUnit(audioId, type, source);

            AudioDic.Add(audioId, tempUnit);
        }
        else
        {
            tempUnit = AudioDic[audioId];
            if (tempUnit != null)
            {
                if (tempUnit.pAudioSource.isPlaying)
                    tempUnit.Stop();

                tempUnit.Play();
            }

        }

        // Mute follows PlayerData.pIsMusic. A BackGround unit is muted when pIsMusic is false and
        // left unchanged when it is true. Any other type has mute set to the opposite of pIsMusic
        // every time it is played.
        if (type == AudioType.BackGround)
        {
            if (!PlayerData.Instance.pIsMusic)
            {
                tempUnit.pAudioSource.mute = true;
            }
        }
        else
        {
            if (!PlayerData.Instance.pIsMusic)
            {
                tempUnit.pAudioSource.mute = true;

            }
            else
            {
                tempUnit.pAudioSource.mute = false;
            }
        }
      
        return tempUnit;
    }

	#region publicfunction
    /// <summary>
    /// 播放短音 调节音调
    /// </summary>
	public SEHAudioUnit PlayerAudioSoundPitch(string audioId, float _value)
	{
		SEHAudioUnit sa = null;
		// Plays with PlayAudio's defaults (Sound, not looping) and sets the pitch only after
		// playback has started. A null from a missing clip is passed back to the caller.
		sa = this.PlayAudio(audioId);
		if (sa == null)
		{
			return null;
		}

		sa.Pitch(_value);

		return sa;
	}
	#endregion

    /// <summary>
    /// 得到一个声音的长度
    /// </summary>
    public float GetAudioTime(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
            // The length comes from the clip of a registered unit. A name that has never been
            // played returns 0, even if the clip exists in Resources.
            return AudioDic[audioId].pAudioSource.clip.length;
        }
        return 0;
    }

    /// <summary>
    /// 停止某个音乐
    /// </summary>
    public void StopAudio(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
            AudioDic[audioId].Stop();
        }
    }

    /// <summary>
    /// 停止所有音效
    /// </summary>
    public void StopAllAudio()
    {
        foreach (string key in AudioDic.Keys)
        {
            // Only Sound units are stopped here; BackGround units keep playing, and StopBackground
            // handles those.
            if (AudioDic[key].pAudioType == AudioType.Sound)
                AudioDic[key].Stop();
        }
    }

    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    public void StopBackground()
    {
        foreach (string key in AudioDic.Keys)
        {
            if (AudioDic[key].pAudioType == AudioType.BackGround)
                AudioDic[key].Stop();
        }
    }
    /// <summary>
    /// Mutes or unmutes only BackGround units. A later PlayAudio of a background can mute it again
    /// when pIsMusic is false.
    /// </summary>
    public void MuteBackground(bool isMute)
    {
        foreach (string key in AudioDic.Keys)
        {
             if (AudioDic[key].pAudioType == AudioType.BackGround)
                AudioDic[key].pAudioSource.mute = isMute;
        }
    }

    /// <summary>
    /// 查找是否含有该声音
    /// </summary>
    public bool IsHasAudio(string audioId)
    {
        return AudioDic.ContainsKey(audioId);
    }
    /// <summary>
    /// 设置音频播放速度
    /// </summary>
    public void SetAudioPitch(string audio, float pitchTime)
    {
        if (AudioDic.ContainsKey(audio))
        {
            // Names that are not registered are ignored. The pitch is written straight to the
            // AudioSource instead of going through the unit's Pitch method.
            AudioDic[audio].pAudioSource.pitch = pitchTime;
        }
    }
    /// <summary>
    /// 查找该声音是否正在播放
    /// </summary>
    public bool IsAudioPlaying(string audioId)
    {
        // Stays false both for names that are not registered and for registered units that are not
        // playing.
        bool _bool = false;
        if (AudioDic.ContainsKey(audioId))
        {
            SEHAudioUnit audioUnit = AudioDic[audioId];
            if (audioUnit != null)
            {
                _bool = audioUnit.pAudioSource.isPlaying;
            }
        }
        return _bool;
    }

    /// <summary>
    /// 删除某个声音 在某声音完全不用时可以调用 可以释放内存  声音在调用将进行C#和Unity同步
    /// </summary>
    public void RemoveAudio(string audioId)
    {
        if (AudioDic.ContainsKey(audioId))
        {
            // Destroy runs while the entry is still in the dictionary. After Remove, the next
            // PlayAudio for this name builds a new GameObject and source.
            AudioDic[audioId].Destroy();
            AudioDic.Remove(audioId);
        }
    }

    /// <summary>
    /// 清除所有
    /// </summary>
    public void ClearAllAudio()
    {
        //安全检测  
        if (AudioDic != null)
        {
            //遍历  
            foreach (string key in AudioDic.Keys)
            {
                AudioDic[key].Stop();
                AudioDic[key].Destroy();
            }
            // The dictionary is cleared only after the loop, because changing a Dictionary during
            // foreach throws.
            AudioDic.Clear();
        }
    }
    /// <summary>
    /// 背景时否运行
    /// </summary>
    public void ResumeBGM(bool resume)
    {
        foreach (string key in AudioDic.Keys)
        {
            if (AudioDic[key].pAudioType == AudioType.BackGround)
            {
                AudioDic[key].ResumeAudio(resume);
            }
        }
    }

    /// <summary>
    /// 打开或者关闭所有声音
    /// </summary>
    /// <param name="_b">If set to <c>true</c> mutes all audio.</param>
    public void MuteAllAudio(bool _b)
    {
        foreach (string key in AudioDic.Keys)
        {
            // Covers every registered unit of any type. A later PlayAudio still applies the
            // pIsMusic rule to the unit it plays.
            AudioDic[key].pAudioSource.mute = _b;
        }
    }

    /// <summary>
    /// 设置背景音乐音量
    /// </summary>
    public void SetBGVolume(float value)
    {
        foreach (string key in AudioDic.Keys)
        {
            if (AudioDic[key].pAudioType == AudioType.BackGround)
            {
                AudioDic[key].SetVolume(value);
            }
        }
    }

    void OnDestroy()
    {
        // Drops only the preloaded clip references; AudioDic and the child objects are left as
        // they are.
        mDicPreLoad.Clear();
    }

	/// <summary>
	/// 播放声音 延时后停止
	/// </summary>
	public void PlayAudioTime (float t, string audioName)
	{
		// The coroutine runs on this component, so the timed stop only happens if the manager is
		// still active after t seconds.
		StartCoroutine (TimeStopAudio(t,audioName));
	}

    IEnumerator TimeStopAudio(float t, string audioName)
    {
          
        PlayAudio(audioName);
        // A clip that loops or lasts longer than t is cut off at t seconds. A shorter clip that
        // does not loop has already ended by then.
        yield return new WaitForSeconds(t);
        StopAudio(audioName);
    }

}

/// <summary>
/// Holds one glyph's rectangle in the font texture, its print offsets and advance, and kerning
/// amounts keyed by the preceding character.
/// </summary>
[Serializable]
public class BMGlyph
{
	public int index;   // Index of this glyph in the charset
	public int x;       // Offset from the left
	public int y;       // Offset from the top
	public int width;   // Glyph's width in pixels.
	public int height;  // Glyph's height in pixels.
	public int offsetX; // Offset to apply to the character's position when printing
	public int offsetY; // Offset to apply to the character's position when printing
	public int advance; // How much to advance the cursor after printing this character
	public int channel; // Bitmap font's channel, if specified
	public List<int> kerning; // Kerning information, if present

	/// <summary>
	/// Return kerning value for the specified character.
	/// </summary>
	public int GetKerning(int previousChar)
	{
		if (kerning != null && previousChar != 0)
		{
			// Kerning is stored flat as [previousChar, amount, previousChar, amount, ...], so the
			// search steps by 2. For example, with [65, -2, 86, -1], GetKerning(86) checks index
			// 0, then index 2, and returns -1. A previousChar of 0 or an unlisted character gives
			// 0.
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
			{
				if (kerning[i] == previousChar)
					return kerning[i + 1];
			}
		}
		return 0;
	}

	/// <summary>
	/// Set the kerning value for the specified character.
	/// </summary>
	public void SetKerning(int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();

		// An existing pair is updated in place, so each previousChar appears at most once. For
		// example, SetKerning(65, -3) on [65, -2] gives [65, -3], and SetKerning(86, -1) then
		// appends to give [65, -3, 86, -1].
		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}

		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trim the glyph by the specified amount.
	/// </summary>
	public void Trim(int xMin, int yMin, int xMax, int yMax)
	{
		// The right and bottom edges are computed before the left and top trims move x and y, so
		// the later checks use the original edges. Example: x=2, width=10, offsetX=0, with xMin=4
		// and xMax=10. The left trim gives x=4, width=8, offsetX=2. Since x1 is 12, width becomes
		// 8-2=6 and the glyph spans 4 to 10.
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin)
		{
			int offset = xMin - x;
			x += offset;
			width -= offset;
			offsetX += offset;
		}

		if (y < yMin)
		{
			int offset = yMin - y;
			y += offset;
			height -= offset;
			offsetY += offset;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
