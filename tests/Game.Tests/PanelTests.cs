/*
 * Tests the shared UI flow: the UIManager panel stack and fade mask, the ground panel, the success
 * panel's treasure bar and reward buttons, the fail panel, and the nine-box prize panel. Setup
 * rebuilds the singleton and PlayerPrefs state and registers prefabs whose child order matches the
 * indices the panels read. Ads are simulated by registering a plugin class under the Android
 * plugin name only for the length of one click. Without it, ad-gated actions do nothing, which
 * lets tests check that payouts happen only after an ad plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    /// <summary>
    /// playScreenOrVideo reports success to the callback at once. sendEvent records name plus value
    /// in Events for assertions.
    /// </summary>
    public class Plugin
    {
        public static readonly List<string> Events = new List<string>();
        public void playScreenOrVideo(int pos, AndroidJavaProxy cb) { cb.Invoke("OnResult", new object[] { true }); }
        public void sendEvent(string name, string value) { Events.Add(name + value); }
    }

    /// <summary>
    /// Passing false registers null under the class name, so the next ad request finds no plugin.
    /// </summary>
    static void Java(bool on) { Host.RegisterJavaClass("com.tomato.plugins.PluginAPI", on ? new Plugin() : null); }

    // A tap whose rewarded ad plays; the result comes back on later frames.
    static void AdClick(GameObject go)
    {
        // Removing the plugin straight after the tap means later plain clicks get no ad. Five
        // frames let the result be handled.
        Java(true);
        Host.Click(go);
        Java(false);
        Host.Frames(5);
    }

    static GameObject Obj(string name, Transform parent, bool active = true, params Type[] c)
    {
        GameObject go = World.Obj(name, parent, c);
        // The active state is set after the components are added, so hidden objects still carry
        // them.
        go.SetActive(active);
        return go;
    }

    static GameObject Kid(Component c, params int[] path) { return World.Child(c.gameObject, path); }

    static void Prefab<T>(UIType type, Action<T, Transform> fill) where T : UIBase
    {
        // Prefabs are keyed by the UIType name. The RectTransform is added before the panel
        // script.
        Host.RegisterPrefab("Prefabs/UIPanel/" + type, () =>
        {
            T p = Obj(type.ToString(), null, true, typeof(RectTransform), typeof(T)).GetComponent<T>();
            fill(p, p.transform);
            return p.gameObject;
        });
    }

    /// <summary>
    /// Scenes 1 to 13 each load only a canvas. Money, box progress, keys and level are written to
    /// the managers and to PlayerPrefs together, and all 24 cars start unowned.
    /// </summary>
    static void Setup(int money = 0, float box = 0, int keys = 0, int level = 4)
    {
        World.Boot();
        for (int i = 1; i <= 13; i++) Host.SetScene(i, () => World.Canvas());
        DateManager d = D;
        d.StoreList = Enumerable.Range(0, 24).ToArray();
        PlayerPrefs.SetInt("money", d.money_amount = money);
        PlayerPrefs.SetFloat("TreasureBox", box);
        PlayerPrefs.SetInt("LightKey", d.key_light_amount = keys);
        PlayerPrefs.SetInt("level", GameManager.Instance.index = level);
        d.carIndex = new bool[24];
        Time.timeScale = 1;
        Prefab<Fail_Panel>(UIType.Fail_Panel, (p, t) => World.Children(Obj("f", t).transform, 3));
        // Children 0 to 5 are the panel's buttons and holders. Each of the three light-key slots
        // has a hidden first child that lights it. Child 8 carries the level label and child 9 is
        // a hidden page.
        Prefab<GroundPanel>(UIType.GroundPanel, (p, t) =>
        {
            World.Children(t, 10);
            p.flyKey = Kid(p, 0); p.lightKey = Kid(p, 1); p.skip = Kid(p, 2); p.reset = Kid(p, 3); p.reset_panel = Kid(p, 4); p.priv = Kid(p, 5);
            World.Children(p.lightKey.transform, 3);
            foreach (Transform slot in p.lightKey.transform) Obj("lit", slot, false);
            p.reset_button = Obj("ok", p.reset_panel.transform);
            p.reset_panel.SetActive(false);
            Kid(p, 9).SetActive(false);
            Kid(p, 8).AddComponent<Text>();
        });
        // Under c: x (0) holds three reward buttons, box (1) holds the bar and a hidden marker, 2
        // to 4 are plain, airport is 5, and the hidden collection is 6. Collection holds the car
        // image at 2 plus cancel and unlock.
        Prefab<Success_Panel>(UIType.Success_Panel, (p, t) =>
        {
            Transform c = Obj("c", t).transform;
            World.Children(Obj("x", c).transform, 3);
            Transform box = Obj("box", c).transform;
            p.box_image = Obj("bar", box, true, typeof(Image)).GetComponent<Image>();
            Obj("marker", box, false);
            World.Children(c, 3);
            Obj("airport", c);
            Transform col = Obj("collection", c, false).transform;
            World.Children(col, 2);
            Obj("car", col, true, typeof(Image));
            p.cancel = Obj("cancel", col);
            p.unLock = Obj("unlock", col);
            p.money = Obj("money", t, true, typeof(Text)).GetComponent<Text>();
        });
        // Index order: money text 2, key_frame 3 (five keys, three showing), dark 4, lit image 5,
        // x 6, grid 7 (nine boxes, the middle one big), and a hidden row 8 whose third child
        // starts hidden.
        Prefab<DrawPrizePanel>(UIType.DrawPrizePanel, (p, t) =>
        {
            World.Children(t, 2);
            Obj("money", t, true, typeof(Text));
            Transform keys = Obj("key_frame", t).transform;
            for (int i = 0; i < 5; i++) Obj("k", keys, i < 3);
            Obj("dark", t, false);
            Obj("lit", t, false, typeof(Image));
            Obj("x", t);
            Transform grid = Obj("grid", t).transform;
            for (int i = 0; i < 9; i++)
            {
                reward_box b = Obj("b", grid, true, typeof(reward_box)).GetComponent<reward_box>();
                b.isBigReward = i == 4;
                Transform content = Obj("content", b.transform).transform;
                Obj("car", content, false, typeof(Image));
                Obj("t", Obj("coins", content, false).transform, true, typeof(Text));
                Obj("lid", b.transform);
            }
            Transform row = Obj("row", t, false).transform;
            World.Children(row, 3);
            row.GetChild(2).gameObject.SetActive(false);
        });
    }

    static T Create<T>(UIType type) where T : UIBase { return (T)UIManager.Instance.CreateUI(type).uiBase; }

    static DateManager D { get { return DateManager.Instance; } }

    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>
    /// Returns the image sprite's index in RewardsManager.SpriteList, or -1 if the sprite is not in
    /// it.
    /// </summary>
    static int Car(GameObject image) { return Array.IndexOf(RewardsManager.Instance.SpriteList, image.GetComponent<Image>().sprite); }

    static UIBase Held(string name, CloseType close)
    {
        // Puts a panel directly under the UI root, as a scene would, with the given close mode.
        UIBase b = Obj(name, World.UIRoot, true, typeof(UIBase)).GetComponent<UIBase>();
        b.closeType = close;
        return b;
    }

    [Fact]
    public void PanelStackCreatesReusesPopsAndAnimates()
    {
        // Scene 3 holds a Hide panel and a MoveOut panel, plus a CreateM that opens Fail_Panel and
        // asks for the ground panel.
        Setup();
        Host.RegisterPrefab("Prefabs/mask", () => Obj("mask", null, true, typeof(Image)));
        UIBase hide = null, move = null;
        World.Scene(3, () =>
        {
            hide = Held("Collection_Panel", CloseType.Hide);
            hide.isScaleAnim = true;
            hide.animRoot = Obj("anim", hide.transform);
            hide.foreMask = Obj("fore", hide.transform, false);
            move = Held("House_Panel", CloseType.MoveOut);
            move.isScaleAnim = true;
            move.animRoot = Obj("anim", move.transform);
            CreateM m = Obj("M", null, true, typeof(CreateM)).GetComponent<CreateM>();
            m.type = UIType.Fail_Panel;
            m.isNeedGround = true;
        });
        UIManager ui = UIManager.Instance;
        // Scale animation starts at zero with the fore mask shown, and reaches one within 0.4 s
        // with the mask hidden.
        Assert.Same(move, ui.PeekUi().uiBase);
        Assert.True(hide.animRoot.transform.localScale == Vector3.zero && hide.foreMask.activeSelf);
        Host.Seconds(0.4f);
        Assert.True(hide.animRoot.transform.localScale == Vector3.one && !hide.foreMask.activeSelf);
        Assert.Equal(UIType.GroundPanel, ui.PeekUi().type);
        Assert.IsType<Fail_Panel>(ui.GetPanelByType(UIType.Fail_Panel).uiBase);
        // Asking for an open panel again returns null. The root now has four panels.
        Assert.Null(ui.CreateUI(UIType.Fail_Panel));
        Assert.Equal(4, World.UIRoot.childCount);

        // A closed panel stops counting as open at once. Hide deactivates it within 0.45 s, and
        // MoveOut removal parks it at x 3000.
        hide.SendMessage("CloseThis", hide.gameObject);
        move.SendMessage("CloseThis", move.gameObject);
        Assert.False(ui.Check(UIType.Collection_Panel));
        Host.Seconds(0.45f);
        Assert.False(hide.gameObject.activeSelf);
        ui.RemoveStackPanel(move);
        Assert.Equal(3000, move.transform.localPosition.x);
        // Opening either again reuses the same instance. The Hide panel's animation restarts from
        // zero, and the moved panel returns to the origin as the last sibling.
        Assert.Same(hide, ui.CreateUI(UIType.Collection_Panel).uiBase);
        Assert.True(hide.gameObject.activeSelf && hide.animRoot.transform.localScale == Vector3.zero);
        Assert.Same(move, ui.CreateUI(UIType.House_Panel).uiBase);
        Assert.Equal(Vector3.zero, move.transform.localPosition);
        Assert.Same(move.transform, World.UIRoot.GetChild(3));
        Host.Seconds(0.4f);
        Assert.Equal(Vector3.one, move.animRoot.transform.localScale);

        // PopAll keeps only the listed type. One frame later two children remain and the MoveOut
        // panel is parked again.
        ui.PopAll(new List<UIType> { UIType.Collection_Panel });
        Assert.Same(hide, ui.PeekUi().uiBase);
        Assert.False(ui.Check(UIType.GroundPanel));
        Host.Frame();
        Assert.Equal(2, World.UIRoot.childCount);
        Assert.Equal(3000, move.transform.localPosition.x);

        bool done = false;
        // The mask becomes the manager's first child, starting at the given colour with alpha 0.
        // After 0.55 s the callback has run and the mask is destroyed.
        ui.AddFadeMask(null, () => done = true, new Color(1, 0, 0, 1), 0.5f);
        Image mask = ui.transform.GetChild(0).GetComponent<Image>();
        Assert.Equal(new Color(1, 0, 0, 0), mask.color);
        Host.Seconds(0.55f);
        Assert.True(done && mask == null);
    }

    [Fact]
    public void GroundPanelKeysPrivacySkipAndReset()
    {
        // Two keys and a saved FlyKey light the slots as "110". Tapping the fly key hides it and
        // lights the third slot.
        Setup(keys: 2, level: 7);
        PlayerPrefs.SetInt("FlyKey", 1);
        World.Scene(6);
        GroundPanel g = Create<GroundPanel>(UIType.GroundPanel);
        Assert.Equal("第7关", Kid(g, 8).GetComponent<Text>().text);
        Assert.True(g.flyKey.activeSelf);
        Assert.Equal("110", Lit(g));
        Host.Click(g.flyKey);
        Assert.False(g.flyKey.activeSelf);
        Assert.Equal("111", Lit(g));
        Host.Click(g.priv);
        Assert.True(Kid(g, 9).activeSelf);

        // Skip without an ad stays on scene 6. With an ad, it saves level 8 and loads scene 8.
        Host.Click(g.skip);
        Host.Frames(5);
        Assert.Equal(6, Scene);
        AdClick(g.skip);
        Assert.Equal(8, PlayerPrefs.GetInt("level"));
        Assert.Equal(8, Scene);

        // One key with FlyKey 0 shows "100". Reset and confirm destroy the panel, and the scene
        // stays 8.
        Setup(keys: 1, level: 8);
        PlayerPrefs.SetInt("FlyKey", 0);
        g = Create<GroundPanel>(UIType.GroundPanel);
        Assert.False(g.flyKey.activeSelf);
        Assert.Equal("100", Lit(g));
        Host.Click(g.reset);
        Host.Click(g.reset_button);
        Host.Frame();
        Assert.True(g == null);
        Assert.Equal(8, Scene);
    }

    static string Lit(GroundPanel g)
    {
        // Builds one digit per slot, 1 when the slot's first child is active. Two lit slots of
        // three give "110".
        string s = "";
        foreach (Transform slot in g.lightKey.transform) s += slot.GetChild(0).gameObject.activeSelf ? 1 : 0;
        return s;
    }

    [Fact]
    public void WinParticleOpensSuccessBoxAndOneTimesLoadsTheNextLevel()
    {
        // Fifty coins, a bar at 0.75, and car 5 as the only unowned car.
        Setup(50, .75f);
        for (int i = 0; i < 24; i++) D.carIndex[i] = i != 5;
        World.Scene(4, () => Obj("fx", null, true, typeof(ParticleSystem), typeof(particle)).tag = "particle");
        GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        // The success panel opens between 0.9 and 1.1 s after the particle plays. No prize panel
        // opens, even though the bar reaches 1 and offers car 5.
        Host.Seconds(0.9f);
        Assert.False(UIManager.Instance.Check(UIType.Success_Panel));
        Host.Seconds(0.2f);
        Success_Panel s = (Success_Panel)UIManager.Instance.PeekUi().uiBase;
        Assert.Equal("50", s.money.text);
        Assert.False(UIManager.Instance.Check(UIType.DrawPrizePanel));
        Host.Seconds(0.6f);
        Assert.Equal(1f, D.box_amount);
        GameObject col = Kid(s, 0, 6), marker = Kid(s, 0, 1, 1);
        Assert.True(col.activeSelf && marker.activeSelf);
        Assert.Equal(5, Car(Kid(s, 0, 6, 2)));

        // Cancel hides the offer, resets the box to 0, and the bar empties within 0.7 s.
        Host.Click(s.cancel);
        Assert.False(col.activeSelf || marker.activeSelf);
        Assert.Equal(0, D.box_amount);
        Host.Seconds(0.7f);
        Assert.Equal(0, s.box_image.fillAmount);

        GameObject one = Kid(s, 0, 0, 2);
        // The second tap on reward button 2 pays nothing: 50 + 100 = 150, stored once. The box and
        // the next level are saved at the same moment.
        Host.Click(Kid(s, 0, 0, 1));
        Host.Click(one);
        Host.Click(one);
        Assert.Equal(150, D.money_amount);
        Assert.Equal(0f, PlayerPrefs.GetFloat("TreasureBox"));
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Host.Seconds(0.3f);
        // The shown coins count up through the values in between and read 150 by 0.8 s. Three
        // frames later the next level's scene loads.
        Assert.InRange(int.Parse(s.money.text), 51, 149);
        Host.Seconds(0.5f);
        Assert.Equal("150", s.money.text);
        Host.Frames(3);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void SuccessUnlockAndThreeTimesPayOnlyWhenTheAdPlayed()
    {
        Setup(50, .75f);
        // Only car 23 is unowned, so it is the one offered.
        for (int i = 0; i < 23; i++) D.carIndex[i] = true;
        World.Scene(4);
        Success_Panel s = Create<Success_Panel>(UIType.Success_Panel);
        Host.Seconds(0.6f);
        GameObject col = Kid(s, 0, 6), three = Kid(s, 0, 0, 0);
        int car = Car(Kid(s, 0, 6, 2));
        // Without an ad, neither unlock nor the triple reward changes the cars or the money.
        Host.Click(s.unLock);
        Host.Click(three);
        Host.Frames(5);
        Assert.False(D.carIndex[car]);
        Assert.Equal(50, D.money_amount);
        Assert.True(col.activeSelf);

        // With an ad, the car is saved in the "Car" bool array and the offer closes. The second ad
        // tap on the triple reward pays nothing: 50 + 300 = 350.
        AdClick(s.unLock);
        Assert.True(PlayerPrefsX.GetBoolArray("Car")[car]);
        Assert.False(col.activeSelf || Kid(s, 0, 1, 1).activeSelf);
        Assert.Equal(0, D.box_amount);
        Host.Click(Kid(s, 0, 1));
        Assert.False(col.activeSelf);
        AdClick(three);
        AdClick(three);
        Host.Seconds(0.8f);
        Assert.Equal(350, PlayerPrefs.GetInt("money"));
        Assert.Equal("350", s.money.text);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void TreasureBarStepsEachWinAndAirportLoadsTheHouse()
    {
        // Starting from 0, the first win fills the box to 0.5 and the second to 0.75, with no car
        // offer.
        Setup();
        World.Scene(4);
        Success_Panel s = Create<Success_Panel>(UIType.Success_Panel);
        Host.Seconds(1.1f);
        Assert.Equal(.5f, D.box_amount);
        Assert.True(s.box_image.fillAmount >= .5f);
        // The airport button saves level 5 and loads scene 13.
        Host.Click(Kid(s, 0, 5));
        Host.Frames(3);
        Assert.Equal(13, Scene);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        s = Create<Success_Panel>(UIType.Success_Panel);
        Host.Seconds(0.6f);
        Assert.Equal(.75f, D.box_amount);
        Assert.False(Kid(s, 0, 6).activeSelf);
    }

    [Fact]
    public void FailPanelReportsTheLevelAndRetryReloadsIt()
    {
        Setup();
        int loads = 0;
        World.Scene(5, () => loads++);
        // Events are sent on creation with the saved level, even while the game is paused.
        Time.timeScale = 0;
        Plugin.Events.Clear();
        Java(true);
        Fail_Panel f = Create<Fail_Panel>(UIType.Fail_Panel);
        Java(false);
        Assert.Contains("fail_level{level:\"5\"}", Plugin.Events);
        Assert.Contains("sp_failLevel{level:\"5\"}", Plugin.Events);
        // Retry restores the time scale, loads the scene a second time, and destroys the panel.
        Host.Click(Kid(f, 0, 2));
        Host.Frame();
        Assert.True(Time.timeScale == 1 && loads == 2 && f == null);
    }

    [Fact]
    public void NineBoxKeysOpenBoxesFiveKeysAndBigBoxByAdCloseWritesCoins()
    {
        // Three keys and a box at 0.5 make the success panel open the prize panel as the root's
        // second child. The panel shows the big box's car, and an ad grants it.
        Setup(keys: 3, box: .5f);
        World.Scene(4);
        UnityEngine.Random.InitState(2);
        Success_Panel s = Create<Success_Panel>(UIType.Success_Panel);
        DrawPrizePanel d = (DrawPrizePanel)UIManager.Instance.GetPanelByType(UIType.DrawPrizePanel).uiBase;
        Assert.Same(d.transform, World.UIRoot.GetChild(1));
        Assert.True(Kid(d, 5).activeSelf);
        reward_box[] boxes = d.GetComponentsInChildren<reward_box>();
        int prize = Car(Kid(d, 5));
        Assert.Equal(prize, Car(Kid(boxes[4], 0, 0)));
        AdClick(boxes[4].gameObject);
        Assert.True(D.carIndex[prize]);

        GameObject keys = Kid(d, 3), row = Kid(d, 8);
        int coins = 0, cars = 0;
        // Each box opened hides the key at the new key count. After three boxes the keys are gone
        // and the row offers an ad. Taking it hides the row and sets five keys, which cover the
        // remaining five boxes.
        for (int i = 0; i < 8; i++)
        {
            if (i == 3)
            {
                Assert.True(row.activeSelf && !keys.activeSelf && !Kid(d, 8, 2).activeSelf);
                AdClick(Kid(d, 8, 0));
                Assert.False(row.activeSelf);
                Assert.Equal(5, D.key_light_amount);
            }
            reward_box b = boxes[i < 4 ? i : i + 1];
            Host.Click(b.gameObject);
            Assert.False(Kid(keys.transform, D.key_light_amount).activeSelf);
            // Tallies the expected coins, and counts a car whenever a box is not a coin box.
            if (b.a > 0) coins += b.b;
            else { Assert.True(D.carIndex[Car(Kid(b, 0, 0))]); cars++; }
        }
        // Once everything is open, 60 frames write the coins to the money and the text. The row
        // then shows only its close button.
        Host.Frames(60);
        Assert.True(cars > 0 && coins > 0);
        Assert.Equal(coins, D.money_amount);
        Assert.Equal(coins.ToString(), Kid(d, 2).GetComponent<Text>().text);
        Assert.True(row.activeSelf && Kid(d, 8, 2).activeSelf && !Kid(d, 8, 0).activeSelf);
        // Closing copies the coins onto the success panel, destroys the prize panel, and saves
        // zero light keys.
        Host.Click(Kid(d, 8, 2));
        Host.Frame();
        Assert.Equal(coins.ToString(), s.money.text);
        Assert.True(d == null);
        Assert.Equal(0, PlayerPrefs.GetInt("LightKey"));

        // With every car owned and one key, the dark image shows, and the big box opened by ad
        // pays 500 coins.
        World.Scene(4);
        UnityEngine.Random.InitState(1);
        D.key_light_amount = 1;
        D.carIndex = Enumerable.Repeat(true, 24).ToArray();
        d = Create<DrawPrizePanel>(UIType.DrawPrizePanel);
        Assert.True(Kid(d, 4).activeSelf);
        AdClick(Kid(d, 7, 4));
        Assert.Equal(coins + 500, D.money_amount);
    }
}
