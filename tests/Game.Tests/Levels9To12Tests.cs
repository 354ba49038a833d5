/*
 * Runs levels 9 to 12 end to end in a simulated host. Each test registers panel prefabs whose
 * children sit at the indices the level scripts read, builds the scene through Level (or
 * World.Boot for level 12), then sends mouse, trigger, collision and touch messages by name and
 * advances simulated time with Host.Frame and Host.Seconds. Level resets the shared singletons and
 * host queues first, so state does not carry over between tests. Outcomes are read from the panels
 * UIManager has open, and Wins requires the success panel to appear about one second late with no
 * errors logged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Levels9To12Tests
{
    /// <summary>
    /// Short forwards to World and the UI manager: Obj attaches the listed component types, and Add
    /// returns the single component it created.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] c) { return World.Obj(name, parent, c); }
    static T Add<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }
    static bool Open(UIType t) { return UIManager.Instance.Check(t); }
    /// <summary>
    /// Follows child indices from the component's object, so Kid(panel, 4, 0) is the first child of
    /// the fifth child.
    /// </summary>
    static GameObject Kid(Component c, params int[] path) { return World.Child(c.gameObject, path); }
    /// <summary>
    /// Calls the handler by name, as the engine would, so input, triggers and collisions run
    /// without physics or real input.
    /// </summary>
    static void Msg(Component c, string m, object arg = null) { c.SendMessage(m, arg); }

    /// <summary>
    /// Registers the factory under the path the UI manager loads for panel T. The "mainPanel" tag
    /// lets tests find the panel, and build adds the children the panel script indexes.
    /// </summary>
    static void Panel<T>(Action<Transform> build) where T : UIBase
    {
        Host.RegisterPrefab("Prefabs/UIPanel/" + typeof(T).Name, () =>
        {
            GameObject p = Obj(typeof(T).Name, null, typeof(T));
            p.tag = "mainPanel";
            build(p.transform);
            return p;
        });
    }

    // A level scene: CreateM for its panel, the particle, the main camera named "Camera"; the end panels.
    static void Level(int index, UIType type, Action build)
    {
        // Boot comes first, then the shared host state is cleared, because GameManager and
        // DateManager persist across tests. A false success flag and zero light keys give every
        // level the same start.
        World.Boot();
        Host.Errors.Clear();
        Host.Touches.Clear();
        Time.timeScale = 1;
        GameManager.Instance.success = false;
        DateManager.Instance.key_light_amount = 0;
        // The fail panel gets a bg with three Image children, which is all the lookups on its
        // hierarchy need.
        Host.RegisterPrefab("Prefabs/UIPanel/Fail_Panel", () =>
        {
            GameObject p = Obj("Fail_Panel", null, typeof(Fail_Panel));
            World.Children(Obj("bg", p.transform).transform, 3, typeof(Image));
            return p;
        });
        // Success panel: bg holds seven Images, and children 0, 1 and 6 hold five more each. Child
        // 6 starts hidden, its children 3 and 4 become cancel and unlock, and the first child of
        // child 1 is the fill bar.
        Host.RegisterPrefab("Prefabs/UIPanel/Success_Panel", () =>
        {
            Success_Panel p = Add<Success_Panel>("Success_Panel");
            Transform bg = Obj("bg", p.transform).transform;
            World.Children(bg, 7, typeof(Image));
            foreach (int i in new[] { 0, 1, 6 }) World.Children(bg.GetChild(i), 5, typeof(Image));
            bg.GetChild(6).gameObject.SetActive(false);
            p.box_image = bg.GetChild(1).GetChild(0).GetComponent<Image>();
            p.money = Add<Text>("money", bg);
            p.cancel = Kid(bg, 6, 3);
            p.unLock = Kid(bg, 6, 4);
            return p.gameObject;
        });
        // Every level gets a CreateM that opens its panel, a "particle"-tagged effect, and a
        // camera tagged MainCamera so Camera.main resolves. The level's own objects come after
        // these.
        World.Scene(index, () =>
        {
            Add<CreateM>("CreateM").type = type;
            Obj("particle", null, typeof(ParticleSystem), typeof(particle)).tag = "particle";
            Obj("Camera", null, typeof(Camera)).tag = "MainCamera";
            build();
        });
        // One frame runs the Start methods, so the level panel exists before any assertion.
        Host.Frame();
    }

    /// <summary>
    /// Stops after 1000 frames even if done never holds, then asserts done, so a stalled condition
    /// fails instead of hanging. With dt 0.05 the limit is 50 simulated seconds.
    /// </summary>
    static void Until(Func<bool> done, float dt)
    {
        for (int i = 0; i < 1000 && !done(); i++) Host.Frame(dt);
        Assert.True(done());
    }

    /// <summary>
    /// The success panel must still be closed at the moment of winning and open after 1.05 s, with
    /// no fail panel and nothing logged to Host.Errors.
    /// </summary>
    static void Wins()
    {
        Assert.False(Open(UIType.Success_Panel));
        Host.Seconds(1.05f);
        Assert.True(Open(UIType.Success_Panel));
        Assert.False(Open(UIType.Fail_Panel));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Children of cases: cabins at 0 and 1, box_1 items at 2 to 5, and hidden box_2 cases at 6 to
    /// 8, each with a cabinPoint two units further along z.
    /// </summary>
    [Fact]
    public void LuggageLoadsBothCabinsAndWins()
    {
        fingerList fingers = null;
        caseList cases = null;
        Transform[] points = new Transform[3];
        Panel<Level09_Panel>(t => { World.Children(t, 3, typeof(Text)); Kid(t, 1).SetActive(false); Kid(t, 2).SetActive(false); });
        Level(9, UIType.Level09_Panel, () =>
        {
            fingers = Add<fingerList>("fingers");
            fingers.tag = "3Dcanvas";
            World.Children(fingers.transform, 6);
            for (int i = 1; i < 6; i++) Kid(fingers, i).SetActive(false);
            cases = Add<caseList>("cases");
            for (int i = 0; i < 2; i++) Add<cabin>("cabin" + i, cases.transform).canClock = true;
            for (int i = 0; i < 4; i++) Obj("box" + i, cases.transform, typeof(BoxCollider), typeof(box_1)).GetComponent<box_1>().index = i;
            for (int i = 0; i < 3; i++)
            {
                GameObject c = Obj("case" + i, cases.transform, typeof(BoxCollider), typeof(box_2));
                points[i] = Obj("point" + i, null, typeof(BoxCollider), typeof(cabinPoint)).transform;
                c.transform.position = new Vector3(i, 0, 4);
                points[i].position = new Vector3(i, 1, 6);
                points[i].tag = c.tag = "LevelModel";
                c.SetActive(false);
            }
            Obj("people", null, typeof(Animator), typeof(level09_people));
        });
        // The level panel's children 0 to 2 are hint texts. Only child 0 starts visible, and the
        // test follows which one is showing.
        Level09_Panel panel = UIManager.Instance.GetPanelByType(UIType.Level09_Panel).uiBase as Level09_Panel;
        cabin first = cases.transform.GetChild(0).GetComponent<cabin>(), second = cases.transform.GetChild(1).GetComponent<cabin>();
        // The people animator is sitting as soon as the level loads.
        Assert.True(GameObject.Find("people").GetComponent<Animator>().GetBool("sit"));

        // A tap on a box while the first cabin is still shut is ignored, so box1 stays 0.
        Msg(cases.transform.GetChild(2), "OnMouseDown");
        Assert.Equal(0, cases.box1);
        // Two drags followed by 0.8 s open the first cabin. This moves the finger hint to index 1
        // and keeps the cases hidden.
        Msg(first, "OnMouseDrag");
        Msg(first, "OnMouseDrag");
        Host.Seconds(0.8f);
        Assert.True(first.isOpen);
        Assert.Equal(1, fingers.index);
        Assert.False(Kid(cases, 6).activeSelf);
        // Tapping all four boxes stows them. The last one ends at local (-0.5, 1.1, 1.13), and the
        // cabin can be closed again with hint 1 showing.
        for (int i = 2; i < 6; i++) Msg(cases.transform.GetChild(i), "OnMouseDown");
        Host.Seconds(0.8f);
        Assert.Equal(new Vector3(-0.5f, 1.1f, 1.13f), cases.transform.GetChild(5).localPosition);
        Assert.True(first.canClock && Kid(panel, 1).activeSelf && !Kid(panel, 0).activeSelf);

        // Closing the first cabin takes 1.3 s and shows hint 2. Opening the second moves the
        // finger to index 4 and reveals the first case.
        Msg(first, "OnMouseDrag");
        Host.Seconds(1.3f);
        Assert.False(first.isOpen);
        Assert.True(Kid(panel, 2).activeSelf && !Kid(panel, 1).activeSelf);
        Msg(second, "OnMouseDrag");
        Host.Seconds(0.8f);
        Assert.Equal(4, fingers.index);
        Assert.True(Kid(cases, 6).activeSelf);

        // A case dragged over a free point and off it again goes back on release.
        Transform c0 = cases.transform.GetChild(6);
        Msg(c0, "OnMouseDrag");
        Host.Frame();
        Msg(c0, "OnTriggerEnter", points[0].GetComponent<Collider>());
        Msg(c0, "OnTriggerExit", points[0].GetComponent<Collider>());
        Msg(c0, "OnMouseUp");
        // Two frames let the release settle. box2 stays 0 because the point was left before
        // release.
        Host.Frames(2);
        Assert.Equal(0, cases.box2);

        // Cases 0 and 1 go to point 0; the second finds it taken and goes back, then takes point 1.
        int[] to = { 0, 0, 1, 2 }, box = { 6, 7, 7, 8 };
        // Pass k drags case box[k] toward point to[k] with the mouse moved so the case leaves its
        // start. On pass 1 point 0 is already taken, so case 7 returns to its start. Pass 2 then
        // puts that same case on point 1.
        for (int k = 0; k < 4; k++)
        {
            Transform c = cases.transform.GetChild(box[k]);
            Vector3 start = c.position;
            Host.MousePosition = new Vector3(300, 900, 0);
            Msg(c, "OnMouseDrag");
            Host.Frame();
            Assert.NotEqual(start, c.position);
            Msg(c, "OnTriggerEnter", points[to[k]].GetComponent<Collider>());
            Msg(points[to[k]], "OnTriggerStay", c.GetComponent<Collider>());
            Msg(c, "OnMouseUp");
            Host.Frames(2);
            Assert.Equal(k == 1 ? start : points[to[k]].position, c.position);
        }
        // All three cases on points set success and make the second cabin closable, with hint 1
        // showing.
        Assert.Equal(3, cases.box2);
        Assert.True(GameManager.Instance.success && second.canClock && Kid(panel, 1).activeSelf);

        // Closing the second cabin is the step that wins.
        Msg(second, "OnMouseDrag");
        Host.Seconds(0.8f);
        Wins();
    }

    /// <summary>
    /// Panel children c0 to c13: c4 is the lever (pole_2) with three stops at y 200, 300 and 100,
    /// c5 and c6 are texts, the rest are Images, and only c1 to c7 start active. Four sprites fill
    /// sprite_list. The camera flies at speed 50 and has road and hill colliders to hit.
    /// </summary>
    static level10_targetCamera Landing()
    {
        Panel<Level10_Panel>(t =>
        {
            for (int i = 0; i < 14; i++)
                Obj("c" + i, t, i == 4 ? typeof(pole_2) : i == 5 || i == 6 ? typeof(Text) : typeof(Image)).SetActive(i > 0 && i < 8);
            for (int i = 0; i < 3; i++) Obj("p" + i, t.GetChild(4), typeof(Image)).transform.position = new Vector3(0, new[] { 200, 300, 100 }[i], 0);
            for (int i = 0; i < 4; i++) t.GetComponent<Level10_Panel>().sprite_list.Add(World.Sprite(i));
        });
        Level(10, UIType.Level10_Panel, () =>
        {
            Obj("camera", null, typeof(BoxCollider), typeof(level10_targetCamera)).GetComponent<level10_targetCamera>().speed = 50;
            Obj("road", null, typeof(BoxCollider));
            Obj("hill", null, typeof(BoxCollider));
        });
        return GameObject.Find("camera").GetComponent<level10_targetCamera>();
    }

    /// <summary>
    /// Sends the camera a collision built from the named ground's collider.
    /// </summary>
    static void Hit(level10_targetCamera cam, string ground) { Msg(cam, "OnCollisionEnter", new Collision(GameObject.Find(ground).GetComponent<Collider>())); }

    [Fact]
    public void LandingTiltsWithTheLeverGlidesOnTheRoadAndWins()
    {
        // Engine is c2, frame is c3, and the knob is the first stop under the lever. The lever
        // helper drags the knob to height y, waits 0.6 s, and returns the camera's x tilt.
        level10_targetCamera cam = Landing();
        Level10_Panel panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level10_Panel>();
        GameObject engine = Kid(panel, 2), frame = Kid(panel, 3), knob = Kid(panel, 4, 0);
        Text countdown = Kid(panel, 6).GetComponent<Text>(), speed = Kid(panel, 5).GetComponent<Text>();
        Func<float, float> lever = y => { Host.Drag(knob, new Vector2(0, y), null); Host.Seconds(0.6f); return cam.transform.eulerAngles.x; };

        // Presses made before the countdown ends do nothing: after 2 s it reads "1" and the lever
        // gives no tilt.
        Host.PointerDown(frame);
        Host.PointerDown(knob);
        Host.Seconds(2f);
        Assert.Equal("1", countdown.text);
        Assert.Equal(0f, lever(500), 0);
        Host.Seconds(0.4f);
        // After the countdown hides, click_frame is still false until the frame is pressed again.
        // That press shows c12 and c9 and puts sprite 3 on the frame.
        Assert.False(countdown.gameObject.activeSelf || panel.click_frame);
        Host.PointerDown(frame);
        Assert.True(panel.click_frame && Kid(panel, 12).activeSelf && Kid(panel, 9).activeSelf);
        Assert.Same(panel.sprite_list[3], frame.GetComponent<Image>().sprite);

        // Lever up tilts the camera 15 degrees and the knob stops at the y 300 stop. Lever down
        // returns the tilt to 0.
        Assert.Equal(15f, lever(500), 0);
        Assert.Equal(300f, knob.transform.position.y);
        Assert.Equal(0f, lever(0), 0);
        lever(500);
        // After touching the road for 1.51 s, the lever no longer tilts, the knob sits back at
        // 200, and the speed reads 457.
        Hit(cam, "road");
        Host.Seconds(1.51f);
        Assert.Equal(0f, lever(500), 0);
        Assert.Equal(200f, knob.transform.position.y, 1);
        Assert.Equal("457km/h", speed.text);
        // Holding the engine hides c13. Over 11 s in 0.05 s steps the speed falls to 17 km/h
        // (cam.speed 1.8), release drops it to 7 within 0.5 s, and it then reaches 0.
        Host.PointerDown(engine);
        Assert.True(panel.click_engine && !Kid(panel, 13).activeSelf);
        Host.Seconds(11f, 0.05f);
        Assert.Equal("17km/h", speed.text);
        Assert.Equal(1.8f, cam.speed, 1);
        Host.PointerUp(engine);
        Host.Seconds(0.5f, 0.05f);
        Assert.Equal("7km/h", speed.text);
        Until(() => cam.speed == 0, 0.05f);
        Assert.Equal("0km/h", speed.text);
        Wins();
    }

    [Fact]
    public void LandingOnTheHillShakesAndLoses()
    {
        // Hitting the hill stops the camera, disables its collider and shows c0. The fail panel
        // opens between 1.45 and 1.55 s, and success never follows.
        level10_targetCamera cam = Landing();
        Hit(cam, "hill");
        Assert.Equal(0, cam.speed);
        Assert.False(cam.GetComponent<BoxCollider>().enabled);
        Assert.True(GameObject.Find("c0").activeSelf);
        Host.Seconds(1.45f);
        Assert.False(Open(UIType.Fail_Panel));
        Host.Seconds(0.1f);
        Assert.True(Open(UIType.Fail_Panel));
        Host.Seconds(1.5f);
        Assert.False(Open(UIType.Success_Panel));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Plane starts sit 0.05 above the ground. Each line end is eight units ahead in z.
    /// </summary>
    static readonly Vector3 blue = new Vector3(-3, 0.05f, -4), yellow = new Vector3(3, 0.05f, -4), ahead = new Vector3(0, 0, 8);

    /// <summary>
    /// Panel children: battery (two cells with four Images each), c1, and a reason text at index 2
    /// that starts at scale zero.
    /// </summary>
    static Level11_Panel Flights(out LineSet lines)
    {
        LineSet set = null;
        Panel<Level11_Panel>(t =>
        {
            Transform battery = Obj("battery", t).transform;
            for (int i = 0; i < 2; i++) World.Children(Obj("cell" + i, battery).transform, 4, typeof(Image));
            Obj("c1", t);
            Add<Text>("reason", t).transform.localScale = Vector3.zero;
        });
        Level(11, UIType.Level11_Panel, () =>
        {
            // A camera 20 units up looking straight down maps screen points straight onto the 40
            // by 40 ground, which sits on the StaticModel layer.
            Transform cam = GameObject.Find("Camera").transform;
            cam.position = new Vector3(0, 20, 0);
            cam.rotation = Quaternion.Euler(90, 0, 0);
            BoxCollider ground = Add<BoxCollider>("ground");
            ground.size = new Vector3(40, 0.1f, 40);
            ground.gameObject.layer = LayerMask.NameToLayer("StaticModel");
            set = Add<LineSet>("Line");
            set.line = Host.Asset(() => Obj("line", null, typeof(LineRenderer)));
            set.finger = Obj("finger", null);
            Transform level = Obj("level11", null).transform;
            Obj("yellowEnd", level).transform.position = yellow + ahead;
            Obj("blueEnd", level).transform.position = blue + ahead;
            // The blue plane is built first, then the yellow. Each end marker sits ahead of its
            // plane's start.
            foreach (bool b in new[] { true, false })
            {
                level11_plane p = Obj(b ? "blue" : "yellow", null, typeof(SphereCollider), typeof(level11_plane)).GetComponent<level11_plane>();
                p.isBlue = b;
                p.transform.position = b ? blue : yellow;
            }
            Obj("stone", null, typeof(SphereCollider), typeof(level11_stone)).tag = "LevelModel";
        });
        lines = set;
        return GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level11_Panel>();
    }

    /// <summary>
    /// Sends Began at from, then n Moved samples spread evenly from from to to, then Ended at to.
    /// With n = 12 the sample for i = 11 lands exactly on to. Touches are cleared afterward so
    /// later frames see none.
    /// </summary>
    static void Draw(Vector3 from, Vector3 to, int n)
    {
        Touch(TouchPhase.Began, from);
        for (int i = 0; i < n; i++) Touch(TouchPhase.Moved, Vector3.Lerp(from, to, i / (n - 1f)));
        Touch(TouchPhase.Ended, to);
        Host.Touches.Clear();
    }

    /// <summary>
    /// Projects the world point through the main camera and sets it as both the mouse position and
    /// the single touch, then runs one frame.
    /// </summary>
    static void Touch(TouchPhase phase, Vector3 world)
    {
        Host.MousePosition = Camera.main.WorldToScreenPoint(world);
        Host.Touches.Clear();
        Host.Touches.Add(new Touch { phase = phase, position = Host.MousePosition });
        Host.Frame();
    }

    [Fact]
    public void FlightLinesFlyBothPlanesAndFillTheBatteries()
    {
        // Seed 3 fixes the stone's random spot. It always lies at y -1.5 inside the checked x and
        // z ranges.
        UnityEngine.Random.InitState(3);
        LineSet lines;
        Level11_Panel panel = Flights(out lines);
        Vector3 stone = GameObject.Find("stone").transform.position;
        Assert.Equal(-1.5f, stone.y);
        Assert.InRange(stone.x, -3.1f, 6.1f);
        Assert.InRange(stone.z, 3.5f, 13.1f);

        // A line that never leaves the plane does not count, so lineTime stays 0. A real line
        // counts and keeps all 12 samples, the last one eight units ahead.
        Draw(blue, blue, 9);
        Assert.Equal(0, lines.lineTime);
        Draw(blue, blue + ahead, 12);
        Assert.Equal(1, lines.lineTime);
        Assert.Equal(12, lines.posBlue.Count);
        Assert.Equal(blue.z + 8, lines.posBlue[11].z, 3);
        Draw(yellow, yellow + ahead, 12);
        Assert.Equal(2, lines.lineTime);
        // Two seconds after both lines, both batteries are filling and the yellow plane is within
        // 0.01 of its end. The reason text stays empty through the win.
        Host.Seconds(2f);
        Assert.True(panel.isBlueAdd && panel.isYellowAdd);
        Assert.True(Vector3.Distance(yellow + ahead, GameObject.Find("yellow").transform.position) < 0.01f);
        Until(() => GameManager.Instance.success, 0.05f);
        Assert.Equal("", Kid(panel, 2).GetComponent<Text>().text);
        Wins();
    }

    [Theory]
    [InlineData(0, "蓝色飞机离起始点太远")]
    [InlineData(1, "黄色飞机离目标点太远")]
    [InlineData(2, "飞机受到碰撞")]
    public void FlightLinesLoseWithTheReason(int fault, string reason)
    {
        // Fault 0 starts the blue line six units ahead of the plane. Fault 1 ends the yellow line
        // only one unit ahead. Fault 2 draws both lines correctly, then after 25 frames the yellow
        // plane touches the stone.
        LineSet lines;
        Level11_Panel panel = Flights(out lines);
        Text text = Kid(panel, 2).GetComponent<Text>();
        Draw(fault == 0 ? blue + new Vector3(0, 0, 6) : blue, blue + ahead, 12);
        Draw(yellow, fault == 1 ? yellow + new Vector3(0, 0, 1) : yellow + ahead, 12);
        Host.Frames(fault == 2 ? 25 : 1);
        if (fault == 2) Msg(GameObject.Find("yellow").transform, "OnTriggerEnter", GameObject.Find("stone").GetComponent<Collider>());
        // Waits up to 200 frames for a reason to appear.
        for (int i = 0; i < 200 && text.text == ""; i++) Host.Frame();
        Assert.Equal(reason, text.text);
        // The reason is at full scale by 1.9 s, and the fail panel opens between 1.9 and 2.05 s.
        // The yellow battery fills only when the fault is blue's.
        Host.Seconds(1.9f);
        Assert.False(Open(UIType.Fail_Panel));
        Assert.Equal(Vector3.one, text.transform.localScale);
        Host.Seconds(0.15f);
        Assert.True(Open(UIType.Fail_Panel));
        Assert.False(panel.BlueFinish && panel.YellowFinish);
        Assert.Equal(fault == 0, panel.isYellowAdd);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void PlugsInSocketsOfTheirColourWin(int diff)
    {
        // GameDiff picks the board and plug count, and the seed fixes the colour layout for each
        // difficulty.
        World.Boot();
        GameManager.Instance.GameDiff = diff;
        UnityEngine.Random.InitState(diff);
        plugList plugs = null;
        Transform start = null, rope = null;
        Camera doorCamera = null;
        foreach (int n in new[] { 4, 9 })
            Host.RegisterPrefab("socket" + n, () =>
            {
                // Board n has n sockets in a three-column grid spaced 0.2 apart, all tagged
                // "ticket".
                GameObject board = Obj("socket" + n, null, n == 4 ? typeof(socket4) : typeof(socket9));
                board.tag = "LevelModel";
                for (int i = 0; i < n; i++)
                {
                    GameObject s = Obj("s" + i, board.transform, typeof(MeshRenderer), typeof(BoxCollider));
                    s.tag = "ticket";
                    s.transform.localPosition = new Vector3(i % 3 * 0.2f, i / 3 * 0.2f, 0);
                }
                return board;
            });
        Host.RegisterPrefab("plug", () =>
        {
            GameObject p = Obj("plug", null, typeof(MeshRenderer), typeof(BoxCollider));
            p.tag = "Player";
            Obj("head", p.transform);
            return p;
        });
        Panel<Level12_Panel>(t => { });
        Level(12, UIType.Level12_Panel, () =>
        {
            Camera.main.cullingMask = 1;
            start = Add<level12_start>("start").transform;
            Obj("door", start);
            Obj("point", start).transform.position = new Vector3(0, 0, 2);
            doorCamera = Add<Camera>("doorCamera");
            start.GetComponent<level12_start>().doorCamera = doorCamera;
            Add<socketManager>("socketManager");
            rope = Obj("rope", null).transform;
            for (int i = 0; i < 3; i++) World.Children(Obj("group" + i, rope).transform, 3);
            plugs = Add<plugList>("plugs");
            plugs.ObiRope = rope.gameObject;
        });
        Host.Frame();
        // Difficulty 0 loads the four-socket board and the others the nine-socket board. Plugs
        // number (diff + 1) × 2, for example 6 at difficulty 2, and each plug uses up one rope
        // piece.
        Transform board = GameObject.FindGameObjectWithTag("LevelModel").transform;
        Assert.Equal(diff == 0 ? "socket4(Clone)" : "socket9(Clone)", board.name);
        Assert.Equal((diff + 1) * 2, plugs.transform.childCount);
        Assert.Equal(new Vector3(0, 180, 0), plugs.transform.GetChild(0).GetChild(0).localEulerAngles);
        Assert.Equal(9 - (diff + 1) * 2, rope.GetChild(0).childCount + rope.GetChild(1).childCount + rope.GetChild(2).childCount);

        // After 3.2 s the main camera also renders layer 10, the door has moved to (0, 0, -1), and
        // the door camera is at (-0.2, 0, 0).
        Host.Seconds(3.2f);
        Assert.Equal(1 | 1 << 10, Camera.main.cullingMask);
        Assert.Equal(new Vector3(0, 0, -1), start.GetChild(0).position);
        Assert.Equal(new Vector3(-0.2f, 0, 0), doorCamera.transform.position);

        bool[] taken = new bool[board.childCount];
        for (int k = 0; k < plugs.transform.childCount; k++)
        {
            plug p = plugs.transform.GetChild(k).GetComponent<plug>();
            Assert.Equal(2, p.transform.childCount);
            Assert.NotEqual(socket.colorSocket.grey, p._color);
            // Finds the first free socket whose colour matches the plug. Each plug is coloured,
            // never grey.
            int s = 0;
            while (taken[s] || board.GetChild(s).GetComponent<socket>()._color != p._color) s++;
            taken[s] = true;
            socket target = board.GetChild(s).GetComponent<socket>();
            Assert.False(GameManager.Instance.success);
            // A socket of another colour does not raise the plugged count.
            if (k == 0)
            {
                socket wrong = Array.Find(board.GetComponentsInChildren<socket>(), x => x._color != p._color);
                Msg(wrong, "OnTriggerStay", p.GetComponent<Collider>());
                Assert.Equal(0, socketManager.instance.index);
                Msg(wrong, "OnTriggerExit", p.GetComponent<Collider>());
            }
            // The first plug goes in twice. Leaving the socket after the first pass takes the
            // count back to k, so a plug can never count twice.
            for (int again = k == 0 ? 2 : 1; again > 0; again--)
            {
                Msg(p, "OnMouseDrag");
                Host.MousePosition = new Vector3(100, 100, 0);
                Host.Frame();
                Msg(p, "OnTriggerEnter", target.GetComponent<Collider>());
                // Touching the socket is not enough; the count rises only after release. The plug
                // then snaps 0.06 along x from the socket.
                Msg(target, "OnTriggerStay", p.GetComponent<Collider>());
                Assert.Equal(k, socketManager.instance.index);
                Msg(p, "OnMouseUp");
                Msg(target, "OnTriggerStay", p.GetComponent<Collider>());
                Assert.Equal(k + 1, socketManager.instance.index);
                Assert.Equal(target.transform.position + new Vector3(0.06f, 0, 0), p.transform.position);
                if (again == 2) Msg(target, "OnTriggerExit", p.GetComponent<Collider>());
            }
        }
        // Success is set only after the last plug is in.
        Assert.True(GameManager.Instance.success);
        Wins();
    }
}
