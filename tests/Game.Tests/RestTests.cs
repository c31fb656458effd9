/*
 * Checks the smaller pieces one at a time: grouped lerping with LerpTools, TerrainLogin's two
 * pits, the touch joystick and the turn button, path gizmos, BMGlyph kerning and trimming, time
 * control through UICommunicator messages, RenderTextureManager's lifecycle, and a PackJson
 * exporter writing through LitJson's JsonWriter. Tests that build scene objects step frames with
 * Player and destroy what they made at the end.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rest of the parts, each as its code and comments say.
/// </summary>
public class RestTests
{
    public RestTests() { TheGame.AtLevelSelect(); }

    [Fact]
    public void LerpToolsMoveTheirGroupTogether()
    {
        List<LerpTools> tools = new List<LerpTools>();
        for (int i = 0; i < 2; i++)
        {
            LerpTools tool = new GameObject("Lerp" + i, typeof(LerpTools)).GetComponent<LerpTools>();
            // Both tools share group 42 and head for x 10 and a y rotation of 90; the second has
            // position movement turned off.
            tool.group = 42;
            tool.position_end = new Vector3(10, 0, 0);
            tool.rotation_end = new Vector3(0, 90, 0);
            tools.Add(tool);
        }
        tools[1].isMovePos = false;
        Player.Frame();
        // LerpByGroud acts only on tools of the given group. With t at 0.5, the first moves to x
        // 5, halfway to 10, and the second turns to 45 degrees, halfway to 90, without moving.
        // Group 43 changes nothing.
        LerpTools.LerpByGroud(42, 0.5f);
        LerpTools.LerpByGroud(43, 1f);
        Assert.Equal(new Vector3(5, 0, 0), tools[0].transform.localPosition);
        Assert.Equal(Vector3.zero, tools[1].transform.localPosition);
        Assert.Equal(45f, tools[1].transform.localEulerAngles.y, 3);
        // After Remove, the first tool ignores the group call and stays at x 5, but setting its T
        // to 1 still moves it to x 10.
        tools[0].Remove();
        LerpTools.LerpByGroud(42, 1f);
        Assert.Equal(new Vector3(5, 0, 0), tools[0].transform.localPosition);
        tools[0].T = 1;
        Assert.Equal(new Vector3(10, 0, 0), tools[0].transform.localPosition);
        tools[1].Remove();
        tools.ForEach(t => GameObject.Destroy(t.gameObject));
    }

    [Fact]
    public void TheGroundShowsOneOfItsTwoPits()
    {
        GameObject ground = new GameObject("Ground", typeof(TerrainLogin));
        TerrainLogin terrain = ground.GetComponent<TerrainLogin>();
        terrain.keng1 = new GameObject("keng1");
        terrain.keng2 = new GameObject("keng2");
        // The new TerrainLogin is TerrainLogin.Instance; ShowKeng(true) shows keng2 and hides
        // keng1, and false does the reverse.
        Assert.Same(terrain, TerrainLogin.Instance);
        terrain.ShowKeng(true);
        Assert.True(terrain.keng2.activeSelf);
        Assert.False(terrain.keng1.activeSelf);
        terrain.ShowKeng(false);
        Assert.True(terrain.keng1.activeSelf);
        Assert.False(terrain.keng2.activeSelf);
        GameObject.Destroy(ground);
        GameObject.Destroy(terrain.keng1);
        GameObject.Destroy(terrain.keng2);
    }

    [Fact]
    public void TheJoystickThumbFollowsATouchWithinItsRadius()
    {
        GameObject pad = new GameObject("Pad");
        pad.transform.position = new Vector3(0, 100, 0);
        GameObject thumb = new GameObject("Thumb", typeof(JoystickThumb));
        thumb.transform.SetParent(pad.transform, false);
        new GameObject("Sprite", typeof(Image)).transform.SetParent(thumb.transform, false);
        JoystickThumb joystick = thumb.GetComponent<JoystickThumb>();
        joystick.OnPress(true);
        // pDir fits the touch's offset from (640, 360), with screen y put on z and the length held
        // to 100: (690, 360) gives (50, 0, 0), and (640, 560), 200 up, gives (0, 0, 100).
        Player.SetTouches(new Touch(new Vector2(690, 360), TouchPhase.Moved));
        Player.Frame();
        Assert.Equal(new Vector3(50, 0, 0), joystick.pDir);
        Player.SetTouches(new Touch(new Vector2(640, 560), TouchPhase.Moved));
        Player.Frame();
        Assert.Equal(new Vector3(0, 0, 100), joystick.pDir);
        // Releasing and clearing the touches zero pDir and put the thumb back at its parent's
        // centre.
        joystick.OnPress(false);
        Player.SetTouches();
        Assert.Equal(Vector3.zero, joystick.pDir);
        Assert.Equal(Vector3.zero, thumb.transform.localPosition);
        GameObject.Destroy(pad);
    }

    [Fact]
    public void TheTurnButtonTurnsWhileDraggedAndSpringsBack()
    {
        GameObject go = new GameObject("TurnButton", typeof(TrunBtn));
        go.transform.position = new Vector3(200, 200, 0);
        Player.Frame();
        // Dragging from (100, 300) to (300, 300) across the button at (200, 200) sweeps 90 degrees
        // clockwise, read as z 270; 12 frames after release it is back at 0.
        Player.SetMouse(true, new Vector3(100, 300, 0));
        Player.Frame();
        Player.SetMouse(true, new Vector3(300, 300, 0));
        Player.Frame();
        Assert.Equal(270f, go.transform.eulerAngles.z, 2);
        Player.SetMouse(false, new Vector3(300, 300, 0));
        Player.Frame(12);
        Assert.Equal(0f, go.transform.eulerAngles.z, 2);
        GameObject.Destroy(go);
    }

    [Fact]
    public void APathDrawsLinesAndSpheresBetweenItsPoints()
    {
        GameObject path = new GameObject("Path", typeof(EditorPath));
        Vector3[] points = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 2) };
        foreach (Vector3 p in points)
        {
            GameObject point = new GameObject("Point");
            point.transform.SetParent(path.transform);
            point.transform.position = p;
        }
        // The Path's three child points give lines from each point to the next and two spheres in
        // Player.Screen's gizmo lines, and path_objs holds 3 entries.
        List<string> screen = Player.Screen("Path");
        Assert.Contains("gizmo line (0.0, 0.0, 0.0) (1.0, 0.0, 0.0)", screen);
        Assert.Contains("gizmo line (1.0, 0.0, 0.0) (1.0, 0.0, 2.0)", screen);
        Assert.Equal(2, screen.FindAll(l => l.StartsWith("gizmo sphere")).Count);
        Assert.Equal(3, path.GetComponent<EditorPath>().path_objs.Count);
        GameObject.Destroy(path);
        Player.Frame();
    }

    [Fact]
    public void GlyphKerningIsOnePairACharacterAndTrimCutsTheEdges()
    {
        BMGlyph glyph = new BMGlyph { x = 2, y = 0, width = 10, height = 10 };
        // Kerning is kept as flat pairs of character and amount: two characters give Count 4,
        // setting 65 again replaces its amount instead of adding a pair, and a character never set
        // gives 0.
        Assert.Equal(0, glyph.GetKerning(65));
        glyph.SetKerning(65, 3);
        glyph.SetKerning(66, -1);
        glyph.SetKerning(65, 5);
        Assert.Equal(5, glyph.GetKerning(65));
        Assert.Equal(-1, glyph.GetKerning(66));
        Assert.Equal(0, glyph.GetKerning(0));
        Assert.Equal(4, glyph.kerning.Count);
        // Trim(5, 2, 9, 8) cuts to x 5 to 9 and y 2 to 8: width becomes 9 - 5 = 4 and offsetX
        // gains 5 - 2 = 3, while height becomes 8 - 2 = 6 and offsetY gains 2 - 0 = 2.
        glyph.Trim(5, 2, 9, 8);
        Assert.Equal(new[] { 5, 4, 3, 2, 6, 2 }, new[] { glyph.x, glyph.width, glyph.offsetX, glyph.y, glyph.height, glyph.offsetY });
    }

    [Fact]
    public void TheCommunicatorPausesAndContinuesTime()
    {
        // GamePause and GameContinue messages set timeScale to 0 and back to 1; calling GetAD
        // directly with 3 leaves level select showing.
        Player.SendMessage("UICommunicator", "GamePause", "");
        Assert.Equal(0f, Time.timeScale);
        Player.SendMessage("UICommunicator", "GameContinue", "");
        Assert.Equal(1f, Time.timeScale);
        UICommunicator.Instance.GetAD("3");
        Assert.True(TheGame.Active(TheGame.Tiles + "Item0"));
    }

    [Fact]
    public void TheRenderTextureSystemMakesItsRootAndDestroysWhatItMade()
    {
        RenderTextureManager manager = RenderTextureManager.Instance;
        // Init makes the RenderTextureRoot object, and each CreateRenderTexObject takes an id one
        // above the one before.
        manager.Init();
        Assert.NotNull(GameObject.Find("RenderTextureRoot"));
        RenderTexObj first = manager.CreateRenderTexObject(32, 32);
        RenderTexObj second = manager.CreateRenderTexObject(32, 32);
        Assert.Equal(first.pId + 1, second.pId);
        GameObject firstCamera = first.pCamera.gameObject, secondCamera = second.pCamera.gameObject;
        // DestroyRenderObj removes only the object with that id, and manager.Destroy removes the
        // rest, each seen a frame later.
        manager.DestroyRenderObj(first.pId);
        Player.Frame();
        Assert.True(firstCamera == null);
        Assert.False(secondCamera == null);
        manager.Destroy();
        Player.Frame();
        Assert.True(secondCamera == null);
    }

    [Fact]
    public void PackJsonExportersWriteThroughTheJsonWriter()
    {
        // An exporter is a delegate given the value and a JsonWriter; this one writes a CarType as
        // its number, so Crane and Transport give [1,3].
        PackJson.ExporterFunc<CarType> export = (car, writer) => writer.Write((int)car);
        JsonWriter json = new JsonWriter();
        json.WriteArrayStart();
        export(CarType.Crane, json);
        export(CarType.Transport, json);
        json.WriteArrayEnd();
        Assert.Equal("[1,3]", json.ToString());
    }
}
