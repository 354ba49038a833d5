/*
 * Drives the house screen of scene 13 through its scripts. Launch writes coins, idle coins and
 * owned flags to PlayerPrefs and relaunches DateManager so that it reloads them. House builds the
 * panel, nine buyable houses, a top-down camera, a car route and the Collection_Panel prefab.
 * Tests then click, tap or drag through Host and check labels, prefs and DateManager fields.
 * Rewarded ads pay out only inside Played, where Plugin is registered under the ad API class name,
 * answers every ad request with success and records each event name sent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HouseTests
{
    /// <summary>
    /// sendEvent keeps only event names. playScreenOrVideo calls OnResult(true) at once, so every
    /// ad counts as watched before the click returns.
    /// </summary>
    public class Plugin
    {
        public List<string> Events = new List<string>();
        public void sendEvent(string name, string value) { Events.Add(name); }
        public void playScreenOrVideo(int pos, AndroidJavaProxy cb) { cb.Invoke("OnResult", new object[] { true }); }
    }

    // Runs the step with the ad plugin registered (ads play) and gives the events sent.
    internal static List<string> Played(System.Action step)
    {
        const string api = "com.tomato.plugins.PluginAPI";
        Plugin java = new Plugin();
        Host.RegisterJavaClass(api, java);
        try { step(); }
        finally { Host.RegisterJavaClass(api, null); }
        return java.Events;
    }

    // A new launch: the registered manager wakes again, with fresh fields, over the saved prefs.
    internal static DateManager Relaunch()
    {
        World.Boot();
        DateManager d = DateManager.Instance;
        d.StopAllCoroutines();
        // Coroutines are stopped and the arrays are replaced with empty ones of the saved sizes
        // (24 stores, 24 cars, 9 houses) before Awake is re-sent. Awake therefore rebuilds from
        // prefs and not from an earlier test's state.
        d.StoreList = new int[24]; d.carIndex = new bool[24]; d.storeIndex = new bool[24]; d.houseIndex = new bool[9];
        d.SendMessage("Awake");
        return d;
    }

    /// <summary>
    /// Flags(9, 0, 2) gives nine flags with only indexes 0 and 2 set.
    /// </summary>
    static bool[] Flags(int n, params int[] on) { return Enumerable.Range(0, n).Select(on.Contains).ToArray(); }

    static DateManager Launch(int money, int online, bool[] houses = null, bool[] stores = null, bool[] cars = null)
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("onlineMoney", online);
        PlayerPrefsX.SetBoolArray("House", houses ?? new bool[9]);
        PlayerPrefsX.SetBoolArray("Store", stores ?? new bool[24]);
        PlayerPrefsX.SetBoolArray("Car", cars ?? new bool[24]);
        // StSprite is saved as 23 down to 0, so store i shows sprite 23 - i; the collection test
        // depends on this order.
        PlayerPrefsX.SetIntArray("StSprite", Enumerable.Range(0, 24).Reverse().ToArray());
        return Relaunch();
    }

    /// <summary>
    /// Labels get a Text and every other widget an Image.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool label = false) { return World.Obj(name, parent, label ? typeof(Text) : typeof(Image)); }

    // Scene 13 as the house screen holds it, and the Collection_Panel prefab.
    static void House()
    {
        Host.RegisterPrefab("Prefabs/UIPanel/Collection_Panel", Collection);
        World.Scene(13, () =>
        {
            House_Panel p = World.Obj("House_Panel", World.UIRoot, typeof(House_Panel)).GetComponent<House_Panel>();
            Transform t = p.transform;
            p.tag = "mainPanel";
            // Children are added in the order the tests address them by index: 0 money, 1
            // panel_text, 2 store, 3 cancel, 4 GetOnline (three Texts, the third showing the idle
            // amount), 5 choice, 6 endPoint.
            p.money = Ui("money", t, true).GetComponent<Text>();
            p.panel_text = Ui("panel_text", t, true);
            Ui("store", t);
            Ui("cancel", t);
            p.GetOnline = Ui("GetOnline", t);
            World.Children(p.GetOnline.transform, 3, typeof(Text));
            p.GetOnline.SetActive(false);
            GameObject choice = Ui("choice", t);
            p.OneGet = Ui("OneGet", choice.transform);
            p.ThreeGet = Ui("ThreeGet", choice.transform);
            choice.SetActive(false);
            // The coin toast ends its flight at endPoint, (0, 300, 0).
            World.Obj("endPoint", t).transform.localPosition = new Vector3(0, 300, 0);
            // The toast asset is a transparent Image whose child 0 is the Text that Toast reads
            // from the clone under the panel.
            p.LessMoney = Host.Asset(() =>
            {
                GameObject toast = World.Obj("LessMoney", null, typeof(Image), typeof(LessMoney));
                toast.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                Ui("label", toast.transform, true);
                return toast;
            });
            BuyList list = World.Obj("BuyList", null, typeof(BuyList)).GetComponent<BuyList>();
            for (int i = 0; i < 9; i++)
            {
                // House i costs (i + 1) × 10 coins and stands 3 units from its neighbour, starting
                // at x -12. Its children are sign (0, tappable through its collider on the
                // StaticModel layer), lock (1) and model (2) at zero scale. An owned house hides
                // sign and lock and shows its model at scale one.
                list.Price[i] = (i + 1) * 10;
                Transform house = World.Obj("house" + i, list.transform).transform;
                house.localPosition = new Vector3(i * 3 - 12, 0, 0);
                GameObject sign = World.Obj("sign", house, typeof(BoxCollider), typeof(Buy));
                sign.layer = LayerMask.NameToLayer("StaticModel");
                sign.GetComponent<Buy>().a = i;
                World.Obj("lock", house);
                World.Obj("model", house).transform.localScale = Vector3.zero;
            }
            GameObject cam = World.Obj("Main Camera", null, typeof(Camera), typeof(CameraFollow));
            cam.tag = "MainCamera";
            // The camera looks straight down from y 20, so On gives each house its own screen
            // point for taps.
            cam.transform.position = new Vector3(0, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            new GameObject("EventSystem", typeof(EventSystem));
            Transform corners = World.Obj("movePoint", null, typeof(PointList)).transform;
            for (int i = 0; i < 4; i++)
                World.Obj("point" + i, corners).transform.position = new Vector3(i % 3 == 0 ? 20 : 30, 0, i < 2 ? 20 : 30);
            World.Children(World.Obj("CarList", null, typeof(CarList)).transform, 2);
        });
    }

    /// <summary>
    /// Children by index are 0 close, 1 coins (two Texts, the second showing the coins), 2 group at
    /// (750, 67) holding two pages, 3 unlock, 4 left and 5 right. Each page has a hidden marker at
    /// child 0 followed by twelve slots 50 units apart, so page p child k is store p × 12 + k - 1;
    /// each slot holds a cover and an Image at zero scale.
    /// </summary>
    static GameObject Collection()
    {
        GameObject c = World.Obj("Collection_Panel", null, typeof(RectTransform), typeof(Collection_Panel));
        Ui("close", c.transform);
        World.Children(World.Obj("coins", c.transform).transform, 2, typeof(Text));
        Transform group = World.Obj("group", c.transform).transform;
        group.localPosition = new Vector3(750, 67, 0);
        for (int p = 0; p < 2; p++)
        {
            Transform page = World.Obj("page" + p, group).transform;
            World.Obj("marker", page).SetActive(false);
            for (int i = 0; i < 12; i++)
            {
                Transform slot = World.Obj("slot" + i, page).transform;
                slot.localPosition = new Vector3(i * 50, 0, 0);
                World.Obj("cover", slot);
                World.Obj("image", slot, typeof(Image)).transform.localScale = Vector3.zero;
            }
        }
        foreach (string name in new[] { "unlock", "left", "right" }) Ui(name, c.transform);
        return c;
    }

    static void Touch(Vector2 at, TouchPhase phase, Vector2 delta = default(Vector2))
    {
        // The touch lasts exactly one frame and is cleared afterwards, so each call is one
        // separate input sample.
        Host.Touches.Add(new Touch { position = at, phase = phase, deltaPosition = delta });
        Host.Frame();
        Host.Touches.Clear();
    }

    static Vector2 On(int i) { return Camera.main.WorldToScreenPoint(GameObject.Find("BuyList").transform.GetChild(i).position); }
    /// <summary>
    /// Began lands on from in one frame and Ended on to in the next.
    /// </summary>
    static void Tap(Vector2 from, Vector2 to) { Touch(from, TouchPhase.Began); Touch(to, TouchPhase.Ended); }
    static House_Panel Panel { get { return GameObject.FindWithTag("mainPanel").GetComponent<House_Panel>(); } }
    static GameObject Child(params int[] path) { return World.Child(Panel.gameObject, path); }
    static string Label(GameObject go) { return go.GetComponent<Text>().text; }
    static string Toast() { return Label(Panel.transform.Find("LessMoney(Clone)").GetChild(0).gameObject); }

    [Fact]
    public void HousePanelPaysTheIdleCoinsOnceWithAToastThenGoesBack()
    {
        // With 50 idle coins on 100, OneGet closes the choice and shows the toast. At 0.5 s
        // GetOnline is hidden while money counts up through 101–149, reaching 150 by 1.5 s, when
        // the toast is still opaque. By 2.1 s the toast sits at endPoint and prefs hold 150 and 0;
        // it is destroyed by 2.6 s. Cancel (child 3) then loads scene 0.
        DateManager d = Launch(100, 50);
        House();
        Assert.Equal(new[] { "100", "50" }, new[] { Label(Child(0)), Label(Child(1)) });
        Host.Click(Panel.GetOnline);
        Assert.True(Child(5).activeSelf);
        Assert.Equal("+50", Label(Child(4, 2)));
        Host.Click(Panel.OneGet);
        Assert.False(Child(5).activeSelf);
        Assert.Equal("获得金币50", Toast());
        Transform toast = Panel.transform.Find("LessMoney(Clone)");
        Host.Seconds(0.5f);
        Assert.False(Panel.GetOnline.activeSelf);
        Assert.InRange(int.Parse(Label(Child(0))), 101, 149);
        Host.Seconds(1);
        Assert.Equal("150", Label(Child(0)));
        Assert.Equal(1, toast.GetComponent<Image>().color.a, 2);
        Host.Seconds(0.6f);
        Assert.Equal(new Vector3(0, 300, 0), toast.localPosition);
        Assert.Equal(new[] { 150, 0, 0 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("onlineMoney"), d.online_money });
        Host.Seconds(0.5f);
        Assert.True(toast == null);
        Host.Click(Child(3));
        Host.Frame();
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ThreeTimesPaysOnlyWhenTheRewardedAdPlayed()
    {
        // With no plugin registered, ThreeGet still shows the triple toast (20 × 3 = 60) but pays
        // nothing and keeps the idle coins. Under Played the ad succeeds, so 60 is paid, idle
        // coins drop to 0 and the success event is sent.
        DateManager d = Launch(0, 20);
        House();
        Host.Click(Panel.GetOnline);
        Host.Click(Panel.ThreeGet);
        Assert.Equal("获得金币60", Toast());
        Host.Seconds(3);
        Assert.Equal(new[] { 0, 20 }, new[] { PlayerPrefs.GetInt("money"), d.online_money });
        List<string> sent = Played(() => { Host.Click(Panel.GetOnline); Host.Click(Panel.ThreeGet); Host.Seconds(3); });
        Assert.Equal(new[] { 60, 0 }, new[] { PlayerPrefs.GetInt("money"), d.online_money });
        Assert.Equal("60", Label(Child(0)));
        Assert.Contains("airport_3money_successad", sent);
    }

    [Fact]
    public void ATapOnAHouseBuysItWhenTheSavedCoinsSuffice()
    {
        // Start with 35 coins and house 2 owned. A tap over UI, or one that begins and ends on
        // different houses, buys nothing. A tap on house 0 (price 10) under Played buys it,
        // leaving 25, and its model reaches full scale within 1 s. House 3 costs 40, more than 25,
        // so only the shortage toast appears.
        DateManager d = Launch(35, 0, Flags(9, 2));
        House();
        GameObject list = GameObject.Find("BuyList");
        Assert.False(World.Child(list, 2, 0).activeSelf || World.Child(list, 2, 1).activeSelf);
        Assert.Equal(Vector3.one, World.Child(list, 2, 2).transform.localScale);
        Host.PointerOverUI = true;
        Tap(On(0), On(0));
        Host.PointerOverUI = false;
        Tap(On(0), On(1));
        Assert.False(d.houseIndex[0]);
        Assert.Contains("buyhouse", Played(() => Tap(On(0), On(0))));
        Assert.True(PlayerPrefsX.GetBoolArray("House")[0]);
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
        Assert.Equal("25", Label(Child(0)));
        Assert.False(World.Child(list, 0, 0).activeSelf);
        Host.Seconds(1);
        Assert.Equal(Vector3.one, World.Child(list, 0, 2).transform.localScale);
        Tap(On(3), On(3));
        Assert.False(d.houseIndex[3]);
        Assert.Equal("金币不足", Toast());
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void OwnedCarsDriveCornerToCornerAndTheCameraPansByDragWithinItsBounds()
    {
        // Seed 3 fixes the random start corner. Only car 0 is owned, and it gains its Car
        // component only after CarList is turned off and on. One frame later it sits just off the
        // corner before its index, (index + 3) % 4, and after 10 s its index has moved two corners
        // on.
        Random.InitState(3);
        Launch(0, 0, cars: Flags(24, 0));
        House();
        Transform cars = GameObject.Find("CarList").transform;
        Assert.Null(cars.GetChild(1).GetComponent<Car>());
        cars.gameObject.SetActive(false);
        cars.gameObject.SetActive(true);
        Assert.Single(cars.GetChild(0).GetComponents<Car>());
        Host.Frame();
        Car car = cars.GetChild(0).GetComponent<Car>();
        Vector3[] corners = GameObject.Find("movePoint").GetComponent<PointList>().moveList;
        int start = (car.index + 3) % 4;
        Assert.InRange(Vector3.Distance(corners[start], car.transform.position), 0.01f, 0.1f);
        Host.Seconds(10);
        Assert.Equal((start + 3) % 4, car.index);

        Transform cam = Camera.main.transform;
        // A drag with delta (4, -2) pans the camera toward positive x and negative z. The same
        // drag over UI does nothing, and thirty large drags are clamped to x in (15, 20] and z at
        // most 10.
        Touch(Vector2.zero, TouchPhase.Moved, new Vector2(4, -2));
        Host.Seconds(1);
        Assert.True(cam.position.x > 0 && cam.position.z < 0);
        Vector3 at = cam.position;
        Host.PointerOverUI = true;
        Touch(Vector2.zero, TouchPhase.Moved, new Vector2(4, -2));
        Host.PointerOverUI = false;
        Host.Seconds(1);
        Assert.Equal(at, cam.position);
        for (int i = 0; i < 30; i++) Touch(Vector2.zero, TouchPhase.Moved, new Vector2(100, 100));
        Host.Seconds(1);
        Assert.True(cam.position.x <= 20 && cam.position.z <= 10 && cam.position.x > 15);
    }

    [Fact]
    public void EachMinuteOfPlayAddsTenTimesSlotPlusOneForEachOwnedHouseToTheOpenPanel()
    {
        // Houses 0 and 2 are owned. Each minute adds 10 × (slot + 1) for every owned house: 10 × 1
        // + 10 × 3 = 40. GetOnline therefore appears only at the 60th second, showing +40, and the
        // next minute brings the total to 80.
        DateManager d = Launch(0, 0, Flags(9, 0, 2));
        House();
        Host.Seconds(59, 1);
        Assert.False(Panel.GetOnline.activeSelf);
        Host.Seconds(1, 1);
        Assert.Equal(40, PlayerPrefs.GetInt("onlineMoney"));
        Assert.True(Panel.GetOnline.activeSelf);
        Assert.Equal("+40", Label(Child(4, 2)));
        Host.Seconds(60, 1);
        Assert.Equal(80, d.online_money);
    }

    [Fact]
    public void CollectionShowsOwnedSlotsTurnsPagesAndByAdDrawsAnUnownedSlot()
    {
        // Seed 5 fixes the draw. Store 1 and stores 12–23, except 15 and 20, are owned, so their
        // covers are hidden and each shows sprite 23 - store. Unlock without a played ad never
        // starts a draw. Right moves the group to x 0 and left moves it back to 750.
        Random.InitState(5);
        DateManager d = Launch(7, 0, stores: Flags(24, Enumerable.Range(12, 12).Where(i => i != 15 && i != 20).Append(1).ToArray()));
        House();
        Host.Click(Child(2));
        GameObject c = World.UIRoot.Find("Collection_Panel(Clone)").gameObject;
        Transform group = c.transform.GetChild(2), marker = group.GetChild(1).GetChild(0);
        Collection_Panel panel = c.GetComponent<Collection_Panel>();
        Assert.Equal("7", Label(World.Child(c, 1, 1)));
        Assert.False(World.Child(c, 2, 0, 2, 0).activeSelf || World.Child(c, 2, 1, 2, 0).activeSelf);
        Assert.Same(RewardsManager.Instance.SpriteList[22], World.Child(c, 2, 0, 2, 1).GetComponent<Image>().sprite);
        Assert.Same(RewardsManager.Instance.SpriteList[10], World.Child(c, 2, 1, 2, 1).GetComponent<Image>().sprite);
        Host.Click(World.Child(c, 3));
        Host.Frames(3);
        Assert.False(panel.startDraw);
        Host.Click(World.Child(c, 5));
        Host.Seconds(0.5f);
        Assert.Equal(new Vector3(0, 67, 0), group.localPosition);
        Host.Click(World.Child(c, 4));
        Host.Seconds(0.5f);
        Assert.Equal(new Vector3(750, 67, 0), group.localPosition);
        Host.Click(World.Child(c, 5));

        HashSet<float> seen = new HashSet<float>();
        float t = 0;
        List<string> sent = Played(() =>
        {
            Host.Click(World.Child(c, 3));
            Host.Frames(2);
            // t adds 0.05 for each frame in which startDraw holds. The marker only rests at its
            // start (0) or at page 1 slots 3 and 8 (x 150 and 400), which are unowned stores 15
            // and 20.
            for (; panel.startDraw; t += 0.05f) { Host.Frame(0.05f); seen.Add(marker.localPosition.x); }
            Host.Seconds(1.2f, 0.05f);
        });
        Assert.InRange(t, 5, 9.1f);
        Assert.Equal(new HashSet<float> { 0, 150, 400 }, seen);
        Assert.NotEqual(d.storeIndex[15], d.storeIndex[20]);
        int won = d.storeIndex[15] ? 15 : 20;
        // The winner's slot is page child won - 11, that is slot won - 12. The marker ends on it,
        // its cover is hidden, and the store flag and car flag 23 - won are saved.
        Transform slot = group.GetChild(1).GetChild(won - 11);
        Assert.Equal(slot.localPosition, marker.localPosition);
        Assert.False(slot.GetChild(0).gameObject.activeSelf);
        Assert.Same(RewardsManager.Instance.SpriteList[23 - won], slot.GetChild(1).GetComponent<Image>().sprite);
        Assert.True(PlayerPrefsX.GetBoolArray("Store")[won] && PlayerPrefsX.GetBoolArray("Car")[23 - won] && d.carIndex[23 - won]);
        Assert.Contains("owncollect", sent);
        // With every page 1 store owned, unlock no longer starts a draw.
        d.storeIndex[15] = d.storeIndex[20] = true;
        Played(() => { Host.Click(World.Child(c, 3)); Host.Frames(2); });
        Assert.False(panel.startDraw);

        House_Panel house = Panel;
        Host.Click(World.Child(c, 0));
        Host.Frames(3);
        // Close destroys the collection and replaces the house panel with a new instance.
        Assert.True(house == null && Panel != null && c == null);
    }
}
