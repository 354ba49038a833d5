/*
 * Runs the game's small shared helpers in isolation and checks what they produce. Each test either
 * calls a formatter or utility directly, or builds a scene through the World and Host harness,
 * advances simulated time with Host.Seconds, Host.Frame or Host.Frames, and then asserts on
 * transforms, text, flags or manager state. Several tests change process-wide state, such as the
 * current culture, Time.timeScale, Console.Out or the Unity logger flag, and put it back
 * afterwards so later tests start from defaults.
 */
using System;
using System.Globalization;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Builds scene 12 with the given action, then registers a builder for the same index with Host
    /// that creates World.Canvas(). Callers pass null when they only add objects after the scene is
    /// up.
    /// </summary>
    static void Scene(Action build) { World.Scene(12, build); Host.SetScene(12, () => World.Canvas()); }

    /// <summary>
    /// Creates a named object carrying the extra component types in more, then adds T. The optional
    /// set action configures the component right after AddComponent, before the caller goes on.
    /// </summary>
    static T Add<T>(string name, Action<T> set = null, params Type[] more) where T : Component
    {
        T c = World.Obj(name, null, more).AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    /// <summary>
    /// Wraps a blank w by h texture in a sprite that covers the whole texture, so only its size
    /// matters to the aspect tests.
    /// </summary>
    static Sprite Rect(int w, int h) { return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), Vector2.zero); }

    /// <summary>
    /// Each row gives a count, its expected text and the value NumChangeDis should return. Digits
    /// past two decimals are dropped rather than rounded, so 1239 shows as 1.23K and maps back to
    /// 1230, and a negative count shows as 0.
    /// </summary>
    [Theory]
    [InlineData(999L, "999", 999L)]
    [InlineData(1000L, "1K", 1000L)]
    [InlineData(1239L, "1.23K", 1230L)]
    [InlineData(1500000L, "1.5M", 1500000L)]
    [InlineData(2345678901L, "2.34B", 2340000000L)]
    [InlineData(1234567890123L, "1.23T", null)]
    [InlineData(-5L, "0", 0L)]
    public void NumbersShowTruncatedToTwoDecimals(long gold, string shown, long? dis)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The invariant culture makes the decimal separator a dot on any machine; the finally
        // block restores the caller's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Assert.Equal(shown, Util.NumChangeDisPlay(gold));
            // The trillion row passes null for dis, so only its text is checked.
            if (dis != null) Assert.Equal(dis, Util.NumChangeDis(gold)); // 1e12 is no float
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// GetMinuteTimeStr returns an empty string from one hour up. GetMinuteStrByTs keeps counting
    /// minutes past 59: 93784 s is 1563 min 4 s. GetHourStrByTs lets hours pass 24: 93784 s is 26 h
    /// 3 min 4 s.
    /// </summary>
    [Theory]
    [InlineData(5, "00:05", "00:05", "00:00:05")]
    [InlineData(725, "12:05", "12:05", "00:12:05")]
    [InlineData(3599, "59:59", "59:59", "00:59:59")]
    [InlineData(3600, "", "60:00", "01:00:00")]
    [InlineData(93784, "", "1563:04", "26:03:04")]
    public void TimeFormats(int seconds, string minute, string minuteTs, string hourTs)
    {
        TimeSpan ts = TimeSpan.FromSeconds(seconds);
        Assert.Equal(minute, TimeTools.GetMinuteTimeStr(seconds));
        Assert.Equal(minuteTs, TimeTools.GetMinuteStrByTs(ts));
        Assert.Equal(hourTs, TimeTools.GetHourStrByTs(ts));
    }

    /// <summary>
    /// The last field counts sixtieths of a second. For 65.5 s that gives 1 min, 5 s and 0.5 × 60 =
    /// 30. For 3.125 s it gives 0.125 × 60 = 7.5, shown as 07, so the fraction is truncated.
    /// </summary>
    [Theory]
    [InlineData(65.5f, "01:05:30")]
    [InlineData(3.125f, "00:03:07")]
    public void MillisecondFormatCountsSixtieths(float time, string shown)
    {
        Assert.Equal(shown, TimeTools.GetMillionSecondStr(time));
    }

    [Fact]
    public void SameDayComparesTheDateOnly()
    {
        Assert.True(TimeTools.IsSameDay(new DateTime(2020, 3, 4, 0, 0, 1), new DateTime(2020, 3, 4, 23, 59, 59)));
        Assert.False(TimeTools.IsSameDay(new DateTime(2020, 3, 4), new DateTime(2021, 3, 4)));
    }

    [Fact]
    public void PauseStopsTimeAndContinueRestoresIt()
    {
        // Pausing from a custom scale of 0.5 shows that ContinueGame resumes at 1, not at the
        // scale that was in force before the pause.
        Util.SetTimeScale(0.5f);
        Util.PauseGame();
        float paused = Time.timeScale;
        Util.ContinueGame();
        Assert.Equal(0f, paused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RandomNumIncludesBothBounds()
    {
        // Slots 0 and 4 stay false unless RandomNum leaves its bounds. With 300 draws it is very
        // unlikely that 1 or 3 is never hit if both bounds are inclusive.
        bool[] seen = new bool[5];
        for (int i = 0; i < 300; i++) seen[Util.RandomNum(1, 3)] = true;
        Assert.Equal(new[] { false, true, true, true, false }, seen);
        // GetTimestamp is Unix seconds as a string. The ±1 window allows a second boundary to fall
        // between the two reads.
        Assert.InRange(long.Parse(Util.GetTimestamp()) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
    }

    [Fact]
    public void CanvasPositionsMapToTheScreen()
    {
        Scene(null);
        RectTransform canvas = (RectTransform)Add<Canvas>("canvas").transform;
        // On a 540×960 canvas, the rect point (135, -240) maps to (810, 480). The numbers fit a
        // doubling plus half a doubled canvas: 135 × 2 + 540 = 810 and -240 × 2 + 960 = 480.
        canvas.sizeDelta = new Vector2(540, 960);
        Assert.Equal(new Vector3(810, 480, 0), Util.RectPosToScreenPos(canvas, new Vector3(135, -240, 0)));
    }

    [Fact]
    public void TweenToolsOrderAndOffsets()
    {
        Scene(null);
        Transform panel = World.Obj("panel", World.UIRoot).transform;
        // The panel starts at zero scale, overshoots to 1.1 by 0.2 s and settles at 1 by 0.4 s.
        TweenTools.Instance.SetPanelScaleTween(panel, 1.1f, 1);
        Assert.Equal(Vector3.zero, panel.localScale);
        Host.Seconds(0.2f);
        Assert.Equal(1.1f, panel.localScale.x, 3);
        Host.Seconds(0.2f);
        Assert.Equal(Vector3.one, panel.localScale);

        Transform[] ts = new Transform[3];
        Tween[] tweens = new Tween[3];
        for (int i = 0; i < 3; i++)
        {
            ts[i] = World.Obj("t" + i, null).transform;
            tweens[i] = ts[i].DOMove(Vector3.right, 0.1f);
        }
        // The tweens start 0.1 s apart. At 0.15 s the first 0.1 s move is done, the second is
        // halfway through its time (0.75 under DOTween's default OutQuad ease), and the third has
        // not started. By 0.3 s the third has finished too.
        TweenTools.Instance.InsertTweenSequence(0.1f, tweens);
        Host.Seconds(0.15f);
        Assert.Equal(1, ts[0].position.x, 3);
        Assert.Equal(0.75f, ts[1].position.x, 3);
        Assert.Equal(0, ts[2].position.x, 3);
        Host.Seconds(0.15f);
        Assert.Equal(1, ts[2].position.x, 3);
    }

    [Fact]
    public void TypeWriterTypesAtItsSpeedAndEndTypeCompletes()
    {
        TypeWriterEffect tw = null;
        // A typeSpeed of 10 shows ten characters per simulated second, so after one second the
        // first ten of twenty are visible. EndType then shows the full string at once and clears
        // IsTyping.
        Scene(() => tw = Add<TypeWriterEffect>("tw", t => t.typeSpeed = 10, typeof(Text)));
        Text text = tw.GetComponent<Text>();
        tw.StartType("0123456789ABCDEFGHIJ");
        Host.Seconds(1);
        Assert.Equal("0123456789", text.text);
        tw.EndType();
        Assert.Equal("0123456789ABCDEFGHIJ", text.text);
        Assert.False(tw.IsTyping());
    }

    [Fact]
    public void OldTypeWriterAddsACharEvery50msOfRealTime()
    {
        TypeWriterEffectOld tw = null;
        Scene(() => tw = Add<TypeWriterEffectOld>("tw", null, typeof(Text)));
        // With timeScale at 0 the old type-writer still advances, so it runs on unscaled time. The
        // first character appears only once the frames pass its 50 ms step, at 0.06 s and not at
        // 0.03 s.
        Time.timeScale = 0;
        tw.StartEffect("abc");
        Host.Frame(0.03f);
        Assert.Equal("", tw.GetComponent<Text>().text);
        Host.Frame(0.03f);
        Assert.Equal("a", tw.GetComponent<Text>().text);
        Assert.False(tw.IsFinishTypeWrite());
        // Four more 0.03 s frames cover the remaining two 50 ms steps; timeScale is then restored
        // for later tests.
        Host.Frames(4, 0.03f);
        Time.timeScale = 1;
        Assert.Equal("abc", tw.GetComponent<Text>().text);
        Assert.True(tw.IsFinishTypeWrite());
        // An empty string reports finished within two frames.
        tw.StartEffect("");
        Host.Frames(2, 0.03f);
        Assert.True(tw.IsFinishTypeWrite());
    }

    [Fact]
    public void AspectRatioFitsTheLongerSide()
    {
        AspectRatioTool tool = null;
        // The limits are 400×300. A 200×100 sprite is wider than tall, so its width becomes 400
        // and its height 400 × 100 / 200 = 200. A 100×200 sprite takes height 300 and width 300 ×
        // 100 / 200 = 150.
        Scene(() => tool = Add<AspectRatioTool>("img", t => { t.maxWidth = 400; t.maxHeight = 300; }, typeof(Image)));
        RectTransform rt = (RectTransform)tool.transform;
        tool.SetSprite(Rect(200, 100));
        Assert.Equal(new Vector2(400, 200), rt.sizeDelta);
        tool.SetSprite(Rect(100, 200));
        Assert.Equal(new Vector2(150, 300), rt.sizeDelta);
    }

    [Fact]
    public void TimedAndSpinningHelpers()
    {
        GameObject shown = null, doomed = null;
        Transform rot = null, star = null, heli = null;
        Scene(() =>
        {
            shown = World.Obj("shown", null);
            shown.SetActive(false);
            // ActiveForTime and DestroyForTime both use 1 s. At 0.5 s the target is still hidden
            // and the object still exists; at 1 s both have acted.
            Add<ActiveForTime>("a", a => { a.time = 1; a.activeObj = shown; });
            doomed = Add<DestroyForTime>("d", d => d.destroyTime = 1).gameObject;
            rot = Add<Rotate>("r").transform;
            rot.eulerAngles = new Vector3(0, 10, 0);
            star = Add<revolve>("s", r => r.thing = revolve.Thing.star).transform;
            heli = Add<revolve>("h", r => r.thing = revolve.Thing.helicopter).transform;
        });
        // Rotate turns 100°/s about y (10, then 60, then 110). The star revolve turns 40°/s about
        // y and multiplies its scale by 1.003 per frame, 30 frames in 0.5 s. The helicopter
        // revolve turns 400°/s about z.
        Host.Seconds(0.5f);
        Assert.False(shown.activeSelf);
        Assert.True(doomed != null);
        Assert.Equal(60, rot.eulerAngles.y, 2);
        Assert.Equal(20, star.eulerAngles.y, 2);
        Assert.Equal(Math.Pow(1.003, 30), star.localScale.x, 3);
        Assert.Equal(200, heli.eulerAngles.z, 2);
        Host.Seconds(0.5f);
        Assert.True(shown.activeSelf);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(doomed == null);
        Assert.Equal(110, rot.eulerAngles.y, 2);
    }

    [Fact]
    public void PassersBySitLookAndWalkToTheCentreAndTurn()
    {
        Passby_People[] p = new Passby_People[4];
        Scene(() =>
        {
            for (int i = 0; i < 4; i++)
                p[i] = Add<Passby_People>("p" + i, x => x.type = (Passby_People.People_Type)Math.Min(i, 2), typeof(Animator));
            p[1].transform.position = new Vector3(5, 0, 0);
            p[1].transform.eulerAngles = new Vector3(0, 90, 0);
            p[3].type = Passby_People.People_Type.Move_People;
            p[3].transform.position = new Vector3(-5, 0, 0);
        });
        Animator A(int i) { return p[i].GetComponent<Animator>(); }
        Assert.True(A(0).GetBool("sit"));
        Assert.False(A(1).GetBool("toTarget") || A(1).GetBool("sit"));
        Assert.True(A(2).GetBool("toTarget"));
        // After 10 s the walkers that started at x 5 and x -5 have come toward the centre and
        // stopped between 2 and 3.5 units out. After 7.5 s more, p1 has turned from 90° to 270°.
        Host.Seconds(10, 0.1f);
        Assert.InRange(p[1].transform.position.x, 2, 3.5f);
        Assert.InRange(p[3].transform.position.x, -3.5f, -2);
        Host.Seconds(7.5f, 0.1f);
        Assert.Equal(270, p[1].transform.eulerAngles.y, 1);
    }

    [Fact]
    public void AudioLoopsTheGroundTrackAndPlaysEffectsOnTheOther()
    {
        World.Boot();
        // The first AudioSource holds the looping ground track. Every clip type plays once on the
        // second source, unlooped, with a clip named after the enum value, and this leaves the
        // ground track untouched.
        AudioSource[] src = AudioManager.Instance.GetComponents<AudioSource>();
        foreach (AudioManager.ClipType t in Enum.GetValues(typeof(AudioManager.ClipType)))
        {
            AudioManager.Instance.PlayMusic(t);
            Assert.Equal(t.ToString(), src[1].clip.name);
            Assert.True(src[1].isPlaying && !src[1].loop);
        }
        Assert.Equal("ground", src[0].clip.name);
        Assert.True(src[0].isPlaying && src[0].loop);
    }

    [Fact]
    public void PeopleManagerPutsACopyAtItsParentsOrigin()
    {
        Scene(null);
        Transform desk = World.Obj("desk", null).transform;
        desk.position = new Vector3(1, 2, 3);
        desk.eulerAngles = new Vector3(0, 90, 0);
        // Index 2 yields a clone named 3. The copy is parented to desk and takes desk's world
        // position and rotation.
        GameObject man = PeopleManager.Instance.CreatPeople(desk, 2);
        Assert.Equal("3(Clone)", man.name);
        Assert.Same(desk, man.transform.parent);
        Assert.Equal(desk.position, man.transform.position);
        Assert.Equal(desk.eulerAngles, man.transform.eulerAngles);
    }

    [Fact]
    public void ReporterGUIShowsTheLoggedLines()
    {
        Scene(() => World.Obj("reporter", null, typeof(ReporterGUI), typeof(Reporter)));
        // Console.Out is captured and logging forced on, because the reporter's line reaches the
        // console writer within one frame. The finally block restores both.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        bool logs = Debug.unityLogger.logEnabled;
        Debug.unityLogger.logEnabled = true;
        try
        {
            Console.SetOut(output);
            Debug.LogWarning("low fuel");
            Host.Frame();
        }
        finally { Console.SetOut(console); Debug.unityLogger.logEnabled = logs; }
        Assert.Contains("[Warning] low fuel", output.ToString());
    }

    [Fact]
    public void TestttttttSetsTheLevelsManagerState()
    {
        World.Boot();
        // GameDiff and the language are set to other values first, so the asserts show that
        // building the testtttttt object resets them to 1 and CHINESE.
        GameManager.Instance.GameDiff = 3;
        LanguageManager.Instance.curLanugageType = LanguageType.ENGLISH;
        Scene(() => World.Obj("test", null, typeof(testtttttt)));
        Assert.Equal(1, GameManager.Instance.GameDiff);
        Assert.Equal(LanguageType.CHINESE, LanguageManager.Instance.curLanugageType);
    }
}
