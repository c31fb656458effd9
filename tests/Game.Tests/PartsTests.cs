/*
 * Exercises the game's building blocks directly rather than through play: the audio manager, the
 * object pool and its timed recycler, the resource loader, rendering a model into a RawImage,
 * panel caching in UIManage, and RCUILogic's notify list, number formatting and component helpers,
 * with UIButton's events. Each test first puts the game at level select. It then works on shared
 * singletons or on objects it makes and destroys itself. A frame is stepped after each Destroy
 * before checking for null, since Unity carries out destroys at the end of a frame.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts under the jobs: sound, pool, resources, render to UI, panels, UI helpers and the rest.
/// </summary>
public class PartsTests
{
    public PartsTests() { TheGame.AtLevelSelect(); }

    [Fact]
    public void SoundsPlayStopTakePitchAndStopOnTime()
    {
        SEHAudioManager audio = SEHAudioManager.Instance;
        // An unknown clip name gives null instead of a unit.
        Assert.Null(audio.PlayAudio("NoSuchClip"));
        // GetAudioTime gives 0.5 even at pitch 1.5, so it reports the clip's own length; 31 frames
        // are enough for the sound to end.
        SEHAudioUnit unit = audio.PlayerAudioSoundPitch("Button", 1.5f);
        Assert.Equal(1.5f, unit.pAudioSource.pitch);
        Assert.True(audio.IsAudioPlaying("Button"));
        Assert.Equal(0.5f, audio.GetAudioTime("Button"));
        Player.Frame(31);
        Assert.False(audio.IsAudioPlaying("Button"));
        // PlayAudioTime cuts Button off after 0.25 seconds, before its 0.5-second end: it is still
        // on after 10 frames and off after 16.
        audio.PlayAudioTime(0.25f, "Button");
        Player.Frame(10);
        Assert.True(audio.IsAudioPlaying("Button"));
        Player.Frame(6);
        Assert.False(audio.IsAudioPlaying("Button"));

        // A new UIButton plays Button1 on a press by default, and SetAudioType(None) silences it;
        // Button1 is stopped first so a leftover play cannot pass the check.
        GameObject go = new GameObject("SoundButton", typeof(UIButton));
        audio.StopAudio("Button1");
        Player.Press("SoundButton");
        Assert.True(audio.IsAudioPlaying("Button1"));
        audio.StopAudio("Button1");
        go.GetComponent<UIButton>().SetAudioType(UIButton.AudioType.None);
        Player.Press("SoundButton");
        Assert.False(audio.IsAudioPlaying("Button1"));
        GameObject.Destroy(go);
        Player.Frame();
    }

    [Fact]
    public void MuteAndStopFollowTheAudioType()
    {
        SEHAudioManager audio = SEHAudioManager.Instance;
        // With pIsMusic false, both a background and a sound start muted. Once pIsMusic is true,
        // playing again unmutes the sound but not the background, which only MuteBackground(false)
        // unmutes.
        PlayerData.Instance.pIsMusic = false;
        SEHAudioUnit music = audio.PlayAudio("Button2", true, true, AudioType.BackGround);
        SEHAudioUnit sound = audio.PlayAudio("Button", false, true, AudioType.Sound);
        Assert.True(music.pAudioSource.mute);
        Assert.True(sound.pAudioSource.mute);
        PlayerData.Instance.pIsMusic = true;
        audio.PlayAudio("Button2", true, true, AudioType.BackGround);
        audio.PlayAudio("Button");
        Assert.True(music.pAudioSource.mute);
        Assert.False(sound.pAudioSource.mute);
        audio.MuteBackground(false);
        Assert.False(music.pAudioSource.mute);
        // SetBGVolume changes background units only; the sound keeps volume 1.
        audio.SetBGVolume(0.3f);
        Assert.Equal(0.3f, music.pAudioSource.volume);
        Assert.Equal(1f, sound.pAudioSource.volume);
        // StopAllAudio stops sounds but leaves background playing; ResumeBGM(false) and
        // ResumeBGM(true) pause and resume it, and StopBackground stops it.
        audio.StopAllAudio();
        Assert.False(sound.pAudioSource.isPlaying);
        Assert.True(music.pAudioSource.isPlaying);
        audio.ResumeBGM(false);
        Assert.False(music.pAudioSource.isPlaying);
        audio.ResumeBGM(true);
        Assert.True(music.pAudioSource.isPlaying);
        audio.StopBackground();
        Assert.False(music.pAudioSource.isPlaying);
        // RemoveAudio drops the unit, so IsHasAudio no longer finds Button2.
        audio.RemoveAudio("Button2");
        Assert.False(audio.IsHasAudio("Button2"));
    }

    [Fact]
    public void ThePoolReusesByNameAndRecyclesAllAndOnTime()
    {
        ObjectPool pool = ObjectPool.GetInstance();
        // GetObj names the instance after its second argument. A recycled object is deactivated
        // and handed back by the next GetObj for that path and name, moved to the given position.
        // Another GetObj with none free makes a new one.
        GameObject a = pool.GetObj("Prefabs/Prop/zhuzi", "testProp");
        Assert.Equal("testProp", a.name);
        pool.RecycleObj(a);
        Assert.False(a.activeSelf);
        GameObject b = pool.GetObj("Prefabs/Prop/zhuzi", "testProp", new Vector3(1, 2, 3));
        GameObject c = pool.GetObj("Prefabs/Prop/zhuzi", "testProp");
        Assert.Same(a, b);
        Assert.NotSame(a, c);
        Assert.Equal(new Vector3(1, 2, 3), b.transform.position);
        // RecycleAllObj leaves nothing under poolGetParent and deactivates every object handed
        // out.
        pool.RecycleAllObj();
        Assert.Equal(0, pool.poolGetParent.childCount);
        Assert.False(c.activeSelf);

        // PrestrainPool readies an inactive object in the pool, and the next GetObj hands out that
        // same one.
        GameObject spare = pool.PrestrainPool("Prefabs/Prop/diban", "testBoard");
        Assert.False(spare.activeSelf);
        Assert.Same(spare, pool.GetObj("Prefabs/Prop/diban", "testBoard"));
        // ObjRecycle with its initial recycleTime sends the object back after one frame; with 0.5
        // and the object taken out again, it stays active for 25 frames and is gone by frame 35.
        ObjRecycle timer = spare.AddComponent<ObjRecycle>();
        Player.Frame();
        Assert.False(spare.activeSelf);
        timer.recycleTime = 0.5f;
        pool.GetObj("Prefabs/Prop/diban", "testBoard");
        Player.Frame(25);
        Assert.True(spare.activeSelf);
        Player.Frame(10);
        Assert.False(spare.activeSelf);
    }

    [Fact]
    public void ResourcesLoadByTypeAndAreNullWhenAbsent()
    {
        // LoadGameObject makes an instance named zhuzi, separate from the prefab; passing false
        // loads only the prefab and leaves pGameObject null.
        ResGameObject prop = ObjectLoader.LoadGameObject("Prefabs/Prop/zhuzi");
        Assert.Equal("zhuzi", prop.pGameObject.name);
        Assert.NotSame(prop.pPrefab, prop.pGameObject);
        Assert.Null(ObjectLoader.LoadGameObject("Prefabs/Prop/zhuzi", false).pGameObject);
        GameObject instance = prop.pGameObject;
        // ResGameObject.Destroy removes the instance, which reads as null after a frame.
        prop.Destroy();
        Player.Frame();
        Assert.True(instance == null);
        Assert.NotNull(ObjectLoader.LoadTexture2D("Test/Blank").pTexture);
        Assert.NotNull(ObjectLoader.LoadMaterial("Test/Blank").pMaterial);
        Assert.Equal("hello", ObjectLoader.LoadTextAsset("Test/Note").pText.text.Trim());
        Sprite sprite = ObjectLoader.LoadSprite("Test/Blank").pSprite;
        Assert.NotNull(sprite);
        // The SpriteHolder at Test/Holder holds the same sprite as Test/Blank, reached three ways;
        // GetSpriteBySpriteHolder on the text asset Note gives null.
        Assert.Same(sprite, ObjectLoader.LoadScriptableObject("Test/Holder").GetScriptableObject<SpriteHolder>().pSprite);
        Assert.Same(sprite, ObjectLoader.GetSpriteBySpriteHolder("Test/Holder"));
        Assert.Same(sprite, RCUILogic.GetSprite("Test/Holder"));
        Assert.Null(ObjectLoader.GetSpriteBySpriteHolder("Test/Note"));
        // These loaders give null for a missing path and for an asset of another type, such as
        // Note loaded as a texture or Blank loaded as text.
        Assert.Null(ObjectLoader.LoadGameObject("Test/None"));
        Assert.Null(ObjectLoader.LoadTexture2D("Test/Note"));
        Assert.Null(ObjectLoader.LoadMaterial("Test/None"));
        Assert.Null(ObjectLoader.LoadTextAsset("Test/Blank"));
        Assert.Null(ObjectLoader.LoadSprite("Test/None"));
        Assert.Null(ObjectLoader.LoadScriptableObject("Test/None"));
    }

    [Fact]
    public void AModelRendersIntoARawImageAndIsReleased()
    {
        GameObject holder = new GameObject("RawHolder", typeof(RawImage));
        ((RectTransform)holder.transform).sizeDelta = new Vector2(128, 64);
        // The RawImage's size of 128 by 64 sets the render texture's size, and the unit's camera
        // draws into that texture with a mask of the Character layer only.
        RenderIdleUnit unit = new RenderIdleUnit(holder.GetComponent<RawImage>());
        RenderTexture texture = (RenderTexture)holder.GetComponent<RawImage>().texture;
        Assert.Equal(128, texture.width);
        Assert.Equal(64, texture.height);
        Assert.Same(texture, unit.pRenderTexObj.pCamera.targetTexture);
        Assert.Equal(1 << LayerMask.NameToLayer("Character"), unit.pRenderTexObj.pCullingMask);
        // ShowCar loads Car1 into the unit, and GetIdleName gives its name back.
        unit.ShowCar("Car1", Vector3.zero, Vector3.one);
        Assert.Equal("Car1", unit.GetIdleName());
        GameObject car = unit.pIdleTrans.gameObject;
        GameObject camera = unit.pRenderTexObj.pCamera.gameObject;
        // Hiding deactivates the camera; ClearIdles destroys the shown car and ReleaseSourse
        // destroys the camera, each seen after a frame.
        unit.ShowHideRenderIdle(false);
        Assert.False(camera.activeSelf);
        unit.ClearIdles();
        Player.Frame();
        Assert.True(car == null);
        unit.ReleaseSourse();
        Player.Frame();
        Assert.True(camera == null);
        GameObject.Destroy(holder);
    }

    [Fact]
    public void PanelsLoadOnceAreCachedByNameAndCleared()
    {
        // A second UIManage with its own canvas and 2D camera keeps this test's panels apart from
        // UIManage.Instance's; its camera is destroyed at the end.
        UIManage ui = new UIManage();
        // Its canvas's ShowTrun would take the steering overlay over from the game's.
        ui.pCanvas.GetComponent<ShowTrun>().enabled = false;
        // GetPanel loads a panel once and returns the cached one after that, parented to the
        // canvas; Get<T> gives null when the type does not match, and an unknown name gives null.
        UIBase tip = ui.GetPanel("TipPanel");
        Assert.Same(tip, ui.GetPanel("TipPanel"));
        Assert.Same(tip, ui.Get<TipPanel>("TipPanel"));
        Assert.Null(ui.Get<GamePanel>("TipPanel"));
        Assert.Null(ui.GetPanel("NoSuchPanel"));
        Assert.Same(ui.pCanvas.transform, tip.transform.parent);
        // ClearUI destroys the cached panels and empties the cache, so the next GetPanel loads a
        // fresh TipPanel.
        ui.ClearUI();
        Player.Frame();
        Assert.True(tip == null);
        Assert.NotNull(ui.GetPanel("TipPanel"));
        GameObject.Destroy(ui.pCamera2D.gameObject);

        Transform canvas = UIManage.Instance.pCanvas.transform;
        // ResetParent makes the panel the canvas's last child, which Unity UI draws over its
        // siblings.
        UIManage.Instance.ResetParent("TipPanel");
        Assert.Equal("TipPanel", canvas.GetChild(canvas.childCount - 1).name);
        Player.Frame();
    }

    /// <summary>
    /// Counts notifications; with mLeaveFrom set, it unregisters itself from inside the callback,
    /// to see that RCUILogic copes with removal during a notification.
    /// </summary>
    class Listener : IUpdateInfo
    {
        public int mCount;
        public RCUILogic mLeaveFrom;

        public void UpdatePlayerInfo(PlayerData pd)
        {
            mCount++;
            if (mLeaveFrom != null)
            {
                mLeaveFrom.UnregisterNotify(this);
            }
        }
    }

    [Fact]
    public void UiHelpersNotifyFormatAndFindComponents()
    {
        RCUILogic logic = new RCUILogic();
        Listener stays = new Listener(), leaves = new Listener { mLeaveFrom = logic };
        // stays is registered twice, yet two SetPlayerData calls give it 2, not 4, so a duplicate
        // registration is ignored; leaves gets 1 because it unregistered during the first round.
        logic.RegisterNotify(stays);
        logic.RegisterNotify(stays);
        logic.RegisterNotify(leaves);
        logic.SetPlayerData(PlayerData.Instance);
        logic.SetPlayerData(PlayerData.Instance);
        Assert.Equal(2, stays.mCount);
        Assert.Equal(1, leaves.mCount);

        // 999.7 gives 999, so the fraction is cut off rather than rounded; 1050 gives 1.05k,
        // keeping two decimals, 1500 gives 1.5k with no trailing zero, and 2000000 and
        // 3000000000000 give 2m and 3t.
        Assert.Equal("999", logic.ChangeBigNumToKMB(999.7m));
        Assert.Equal("1.5k", logic.ChangeBigNumToKMB(1500));
        Assert.Equal("1.05k", logic.ChangeBigNumToKMB(1050));
        Assert.Equal("2m", logic.ChangeBigNumToKMB(2000000));
        Assert.Equal("3t", logic.ChangeBigNumToKMB(3000000000000m));

        GameObject go = new GameObject("Helper", typeof(UIButton));
        UIButton button = go.GetComponent<UIButton>();
        // AddGetComponent returns the component already there, adds one when there is none, and
        // gives null for a null transform.
        Assert.Same(button, RCUILogic.AddGetComponent<UIButton>(go.transform));
        Assert.NotNull(RCUILogic.AddGetComponent<PassItemProbe>(go.transform));
        Assert.Null(RCUILogic.AddGetComponent<UIButton>(null));
        List<string> events = new List<string>();
        // Pointer down alone scales the button to 0.9 and fires the down handler; Player.Press
        // then fires down, up and click in that order, so down is recorded twice and the scale is
        // back at 1.
        button.OnBindEventDown(g => events.Add("down " + g.name));
        button.OnBindEventUp(g => events.Add("up"));
        button.OnBindEventClick(g => events.Add("click"));
        button.SetAudioType(UIButton.AudioType.None);
        button.OnPointerDown(null);
        Assert.Equal(0.9f, go.transform.localScale.x);
        Player.Press("Helper");
        Assert.Equal(new[] { "down Helper", "down Helper", "up", "click" }, events);
        Assert.Equal(1f, go.transform.localScale.x);
        GameObject.Destroy(go);
        Player.Frame();
    }

    /// <summary>
    /// An empty component, used only to see AddGetComponent add a type the object lacks.
    /// </summary>
    class PassItemProbe : MonoBehaviour { }
}
