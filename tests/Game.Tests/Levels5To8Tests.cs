/*
 * Loads four level scenes in a test host and plays each one by sending Unity mouse, trigger and
 * collision messages, then steps simulated time and checks the level's state. Each test first
 * registers panel prefabs through Prefab, then calls Level, which resets shared game state, builds
 * the common scene objects and returns the host's error count. Won compares against that count, so
 * an error logged at any point after loading fails the test. Inputs are delivered by SendMessage,
 * not by physics, so each step fires only the callbacks it names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Levels 5-8: takeoff, cleaning, food order, seats.
public class Levels5To8Tests
{
    /// <summary>
    /// Used for objects that the level code or these tests look up by tag.
    /// </summary>
    static GameObject Tagged(string name, string tag, params Type[] c)
    {
        GameObject go = World.Obj(name, null, c);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Registers a factory under "Prefabs/UIPanel/" plus the enum name. The factory adds the
    /// component type with the same name from UIBase's assembly, so the enum member and the panel
    /// class must be spelled alike. fill then adds the children and fields that the panel reads,
    /// and it runs for every instance the factory builds.
    /// </summary>
    static void Prefab(UIType t, Action<GameObject> fill)
    {
        Host.RegisterPrefab("Prefabs/UIPanel/" + t, () =>
        {
            GameObject p = World.Obj(t.ToString(), null, typeof(UIBase).Assembly.GetType(t.ToString()));
            fill(p);
            return p;
        });
    }

    /// <summary>
    /// Returns n sprites from World.Sprite, built for the indices 0 to n-1.
    /// </summary>
    static List<Sprite> Sprites(int n) { return Enumerable.Range(0, n).Select(World.Sprite).ToList(); }

    static T Panel<T>() where T : UIBase
    {
        // Enum.Parse turns T's class name back into a UIType, so it throws for a panel class that
        // has no enum member of the same name.
        return (T)UIManager.Instance.GetPanelByType((UIType)Enum.Parse(typeof(UIType), typeof(T).Name)).uiBase;
    }

    static bool Open(UIType t) { return UIManager.Instance.Check(t); }

    // Loads a level scene holding CreateM, the camera, the win particle and what build adds; returns the error count before.
    static int Level(int index, UIType panel, Action build)
    {
        // The resets below keep a win, difficulty, key count or TreasureBox value left by an
        // earlier test in the same process from carrying into this level.
        World.Boot();
        GameManager.Instance.success = false;
        GameManager.Instance.GameDiff = 0;
        DateManager.Instance.key_light_amount = 0;
        PlayerPrefs.SetFloat("TreasureBox", 0);
        // Gives the success panel a container "c" with seven image children. Children 0, 1 and 6
        // get their own images, and child 6 starts hidden. box_image, money, cancel and unLock are
        // wired to those objects.
        Prefab(UIType.Success_Panel, p =>
        {
            Transform c = World.Obj("c", p.transform).transform;
            World.Children(c, 7, typeof(Image));
            World.Children(c.GetChild(0), 3, typeof(Image));
            World.Children(c.GetChild(1), 2, typeof(Image));
            World.Children(c.GetChild(6), 3, typeof(Image));
            c.GetChild(6).gameObject.SetActive(false);
            Success_Panel s = p.GetComponent<Success_Panel>();
            s.box_image = c.GetChild(1).GetChild(0).GetComponent<Image>();
            s.money = World.Obj("money", p.transform, typeof(Text)).GetComponent<Text>();
            s.cancel = c.GetChild(2).gameObject;
            s.unLock = c.GetChild(3).gameObject;
        });
        Prefab(UIType.Fail_Panel, p => World.Children(World.Obj("c", p.transform).transform, 3, typeof(Image)));
        // The count is taken before the scene loads, so errors raised while loading count against
        // the level in Won.
        int errors = Host.Errors.Count;
        World.Scene(index, () =>
        {
            World.Obj("CreateM", null, typeof(CreateM)).GetComponent<CreateM>().type = panel;
            Transform cam = Tagged("Camera", "MainCamera", typeof(Camera)).transform;
            // With the 45 degree pitch, the view ray from (0, 10, -10) drops 10 units over 10
            // units of z and reaches the ground at the origin.
            cam.position = new Vector3(0, 10, -10);
            cam.eulerAngles = new Vector3(45, 0, 0);
            Tagged("particle", "particle", typeof(ParticleSystem), typeof(particle));
            build();
        });
        // Runs one frame so the new scene's objects update once before the caller asserts.
        Host.Frame();
        return errors;
    }

    /// <summary>
    /// Checks that the success panel is still closed, waits the given seconds and then requires it
    /// open. Errors logged before the level loaded are skipped.
    /// </summary>
    static void Won(float seconds, int errors)
    {
        Assert.False(Open(UIType.Success_Panel));
        Host.Seconds(seconds);
        Assert.True(Open(UIType.Success_Panel));
        Assert.Empty(Host.Errors.Skip(errors));
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive name, so a wrong name fails here with
    /// a null dereference.
    /// </summary>
    static Collider Col(string name) { return GameObject.Find(name).GetComponent<Collider>(); }

    // ---- takeoff ----

    static Level05_Panel Takeoff(out int errors)
    {
        // Gives the panel 14 children. Child 4 is the pole, holding a knob and "up" and "down"
        // markers at +100 and -100. Children 5 and 6 are Texts that the tests read as the speed
        // and the countdown, and child 0 starts hidden. The tests press child 2 as the engine and
        // child 3 to level off.
        Prefab(UIType.Level05_Panel, p =>
        {
            p.tag = "mainPanel";
            p.GetComponent<Level05_Panel>().sprite_list = Sprites(4);
            for (int i = 0; i < 14; i++)
                World.Obj("c" + i, p.transform, i == 4 ? typeof(pole) : i == 5 || i == 6 ? typeof(Text) : typeof(Image));
            Transform pl = p.transform.GetChild(4);
            World.Obj("knob", pl, typeof(Image));
            World.Obj("up", pl, typeof(RectTransform)).transform.localPosition = new Vector3(0, 100, 0);
            World.Obj("down", pl, typeof(RectTransform)).transform.localPosition = new Vector3(0, -100, 0);
            p.transform.GetChild(0).gameObject.SetActive(false);
        });
        errors = Level(5, UIType.Level05_Panel, () =>
        {
            // The goal is a trigger, while the hill is a solid collider, so only the hill should
            // count as a collision.
            Tagged("camera", "LevelModel", typeof(level05_targetCamera));
            World.Obj("goal", null, typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
            World.Obj("hill", null, typeof(BoxCollider));
        });
        return Panel<Level05_Panel>();
    }

    [Fact]
    public void TakeoffCountsDownSpeedsUpClimbsToTheGoalAndWins()
    {
        Level05_Panel p = Takeoff(out int errors);
        GameObject engine = World.Child(p.gameObject, 2), knob = World.Child(p.gameObject, 4, 0);
        level05_targetCamera cam = GameObject.Find("camera").GetComponent<level05_targetCamera>();
        Text count = World.Child(p.gameObject, 6).GetComponent<Text>();
        // At 1.5 s the countdown shows "2". An engine press during the countdown leaves
        // click_engine false, and by 3.1 s the countdown text is hidden.
        Host.Seconds(1.5f);
        Assert.Equal("2", count.text);
        Host.PointerDown(engine);
        Assert.False(p.click_engine);
        Host.Seconds(1f);
        Assert.Equal("1", count.text);
        Host.Seconds(0.6f);
        Assert.False(count.gameObject.activeSelf);

        Host.PointerDown(engine);
        // 64 frames of 1/128 s hold the engine for 0.5 s. After release, one more second at 0.1 s
        // steps must settle the readout at "50km/h".
        Host.Frames(64, 1 / 128f);
        Host.PointerUp(engine);
        Host.Frames(10, 0.1f);
        Assert.Equal("50km/h", World.Child(p.gameObject, 5).GetComponent<Text>().text);
        Host.PointerDown(engine);
        Host.Frames(60, 0.1f);
        // After six seconds held, the readout shows "500km/h" while cam.speed is 50, and the
        // camera is still on the ground.
        Assert.Equal("500km/h", World.Child(p.gameObject, 5).GetComponent<Text>().text);
        Assert.Equal(50, cam.speed);
        Assert.Equal(0, cam.transform.position.y, 3);

        Host.PointerDown(knob);
        // The 300 unit drag goes past the "down" marker, and the knob stops at its -100 height.
        Host.Drag(knob, new Vector2(0, -300), null);
        Host.Frame();
        Assert.Equal(-100, knob.transform.position.y, 3);
        Host.Seconds(1f);
        Assert.True(cam.revolve);
        Assert.True(cam.transform.position.y > 0.5f);

        // Reaching the goal alone does not win. The level is only won after child 3 is pressed:
        // the knob returns to 0, revolve clears, the nose pitches down by more than 0.2 in
        // forward.y, and the success panel opens about 3 s later.
        cam.SendMessage("OnTriggerEnter", Col("goal"));
        Host.Seconds(4.5f);
        Assert.False(Open(UIType.Success_Panel));
        float pitch = cam.transform.forward.y;
        Host.PointerDown(World.Child(p.gameObject, 3));
        Host.Seconds(1.6f);
        Assert.Equal(0, knob.transform.position.y, 3);
        Assert.False(cam.revolve);
        Assert.True(cam.transform.forward.y < pitch - 0.2f);
        Host.Seconds(1.5f);
        Won(1f, errors);
    }

    [Fact]
    public void TakeoffLosesOnTheHillOnly()
    {
        Level05_Panel p = Takeoff(out _);
        level05_targetCamera cam = GameObject.Find("camera").GetComponent<level05_targetCamera>();
        // A nonzero speed is set before the hill collision. The goal's trigger collider reaching
        // OnCollisionEnter must leave isCollide false.
        cam.speed = 10;
        cam.SendMessage("OnCollisionEnter", new Collision(Col("goal")));
        Assert.False(cam.isCollide);
        // success is set first, so the test can show that the hill collision clears it.
        GameManager.Instance.success = true;
        cam.SendMessage("OnCollisionEnter", new Collision(Col("hill")));
        Vector3 at = cam.transform.position;
        Assert.False(GameManager.Instance.success);
        Assert.True(World.Child(p.gameObject, 0).activeSelf);
        // The camera is still moving 0.5 s after the crash, but after 2.1 s it is back where it
        // was at impact. The fail panel opens between 1.9 s and 2.1 s.
        Host.Seconds(0.5f);
        Assert.NotEqual(at, cam.transform.position);
        Host.Seconds(1.4f);
        Assert.False(Open(UIType.Fail_Panel));
        Host.Seconds(0.2f);
        Assert.True(Open(UIType.Fail_Panel));
        Assert.Equal(at, cam.transform.position);
    }

    // ---- cleaning ----

    [Fact]
    public void CleaningFoamsTheGlassThenBrushesTheFoamAwayAndWins()
    {
        // Builds 24 foam objects with ten sprites each, all under "group", plus a hidden brush
        // whose "head" child carries brush_son. galss is used as spelled on water_gun.
        GameObject[] foams = new GameObject[24];
        Prefab(UIType.Level06_Panel, p => { });
        int errors = Level(6, UIType.Level06_Panel, () =>
        {
            Transform canvas = Tagged("canvas", "3Dcanvas").transform;
            World.Children(canvas, 2);
            canvas.GetChild(1).gameObject.SetActive(false);
            Transform group = World.Obj("group", null).transform;
            for (int i = 0; i < 24; i++)
            {
                foams[i] = World.Obj("foam" + i, group, typeof(BoxCollider), typeof(foam));
                foams[i].tag = "foam";
                World.Children(foams[i].transform, 10, typeof(SpriteRenderer));
            }
            GameObject finger = World.Obj("finger", null), b = World.Obj("brush", null, typeof(brush));
            b.GetComponent<brush>().finger = finger;
            World.Obj("head", b.transform, typeof(BoxCollider), typeof(brush_son));
            b.SetActive(false);
            water_gun gun = Tagged("water_gun", "LevelModel", typeof(water_gun)).GetComponent<water_gun>();
            gun.ps = World.Obj("water", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            gun.galss = World.Obj("glass", null);
            gun.brush = b;
            gun.finger = finger;
        });
        water_gun g = GameObject.Find("water_gun").GetComponent<water_gun>();
        g.SendMessage("OnMouseDrag");
        Host.Frame();
        // foam0 is sent twice, so after the loop only 23 different foams have been hit and the
        // glass stays active. The 24th distinct foam brings a to 24, which shows that repeats are
        // not counted.
        g.SendMessage("OnTriggerEnter", foams[0].GetComponent<Collider>());
        foreach (GameObject f in foams.Take(23)) g.SendMessage("OnTriggerEnter", f.GetComponent<Collider>());
        Host.Frame();
        Assert.True(g.galss.activeSelf);
        g.SendMessage("OnTriggerEnter", foams[23].GetComponent<Collider>());
        Assert.Equal(24, g.a);
        // Releasing the gun hides the glass. After 1.1 s the 3D canvas has switched from its first
        // child to its second.
        g.SendMessage("OnMouseUp");
        Host.Frame();
        Assert.False(g.galss.activeSelf);
        Assert.False(g.brush.activeSelf);
        Host.Seconds(1.1f);
        Transform canvas3D = GameObject.FindGameObjectWithTag("3Dcanvas").transform;
        Assert.False(canvas3D.GetChild(0).gameObject.activeSelf);
        Assert.True(canvas3D.GetChild(1).gameObject.activeSelf);

        brush br = GameObject.Find("brush").GetComponent<brush>();
        GameObject head = World.Child(br.gameObject, 0);
        // The head touching foam0 before the brush is dragged leaves that foam active.
        head.SendMessage("OnTriggerEnter", foams[0].GetComponent<Collider>());
        Host.Seconds(0.2f);
        Assert.True(foams[0].activeSelf);
        br.SendMessage("OnMouseDrag");
        // Brushes foams 1 to 23 with foam1 twice. After that br.a reads 1 and the level is not yet
        // won, and brushing foam0 then wins. Once won, the brush is hidden and "group" can no
        // longer be found.
        foreach (GameObject f in foams.Skip(1).Append(foams[1])) head.SendMessage("OnTriggerEnter", f.GetComponent<Collider>());
        Host.Seconds(0.2f);
        Assert.Equal(1, br.a);
        Assert.False(GameManager.Instance.success);
        head.SendMessage("OnTriggerEnter", foams[0].GetComponent<Collider>());
        Host.Seconds(0.2f);
        Assert.True(GameManager.Instance.success);
        Assert.False(br.gameObject.activeSelf);
        Assert.Null(GameObject.Find("group"));
        Won(1f, errors);
    }

    // ---- food order ----

    static food[] Food(out int errors)
    {
        Prefab(UIType.Level07_Panel, p =>
        {
            p.tag = "mainPanel";
            // Eight food sprites match the eight foods in the row.
            p.GetComponent<Level07_Panel>().food_list = Sprites(8);
            World.Children(p.transform, 5, typeof(Image));
        });
        errors = Level(7, UIType.Level07_Panel, () =>
        {
            GameObject plate = Tagged("plate", "LevelModel", typeof(BoxCollider), typeof(plate));
            plate.transform.position = new Vector3(0, 1, 0);
            // The plate sits at (0, 1, 0) with slot children at x = -0.5 and x = +0.5.
            World.Obj("s0", plate.transform).transform.localPosition = new Vector3(-0.5f, 0, 0);
            World.Obj("s1", plate.transform).transform.localPosition = new Vector3(0.5f, 0, 0);
            Transform row = World.Obj("select_food", null, typeof(select_food)).transform;
            for (int i = 0; i < 8; i++)
                World.Obj("food" + i, row, typeof(BoxCollider), i < 4 ? typeof(sweet) : typeof(drink)).transform.position = new Vector3(i - 4, 1, -2);
            World.Obj("customer", null, typeof(Animator), typeof(BoxCollider), typeof(get_food));
        });
        // The tests index this array with the panel's a and b.
        return GameObject.Find("select_food").GetComponent<select_food>().food.Select(f => f.GetComponent<food>()).ToArray();
    }

    // Drags a food over the plate and releases it there (onto it) or after moving off it.
    static void Drop(food f, bool onPlate)
    {
        // Steps run in this order: drag, one frame, enter the plate, optionally exit it, release,
        // one frame. When onPlate is false, the last trigger event before release is the exit.
        Collider plate = f._plate.GetComponent<Collider>();
        f.OnMouseDrag();
        Host.Frame();
        f.OnTriggerEnter(plate);
        if (!onPlate) f.OnTriggerExit(plate);
        f.OnMouseUp();
        Host.Frame();
    }

    static void Serve(plate p)
    {
        // The plate is dragged for a frame before the customer's trigger fires with the plate's
        // collider.
        p.SendMessage("OnMouseDrag");
        Host.Frame();
        GameObject.Find("customer").SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
    }

    /// <summary>
    /// Allows 0.1 units of drift, and the failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) { Assert.True(Vector3.Distance(a, b) < 0.1f, a + " != " + b); }

    [Fact]
    public void FoodOrderFillsThePlateDragsItToTheCustomerAndWins()
    {
        food[] foods = Food(out int errors);
        Level07_Panel p = Panel<Level07_Panel>();
        // The order is one sweet (a, 0 to 3) and one drink (b, 4 to 7).
        Assert.InRange(p.a, 0, 3);
        Assert.InRange(p.b, 4, 7);
        plate pl = foods[0]._plate;
        food fa = foods[p.a], fb = foods[p.b];
        Vector3 home = fa.transform.position;
        // A food released off the plate goes back home and fills no slot. The drink dropped next
        // takes slot 0.
        Drop(fa, false);
        Near(home, fa.transform.position);
        Assert.False(pl.isPut[0]);
        Drop(fb, true);
        Near(pl.transform.GetChild(0).position, fb.transform.position);
        pl.SendMessage("OnMouseDrag");
        // While the plate is not full, dragging it toward (900, 300) leaves it at (0, 1, 0).
        Host.MousePosition = new Vector3(900, 300, 0);
        Host.Frame();
        Near(new Vector3(0, 1, 0), pl.transform.position);
        pl.SendMessage("OnMouseUp");

        // The second food fills slot 1 and sets isFull. After 0.25 s the plate's x scale has grown
        // past 1.02.
        Drop(fa, true);
        Near(pl.transform.GetChild(1).position, fa.transform.position);
        Assert.True(pl.isFull);
        Host.Seconds(0.25f);
        Assert.True(pl.transform.localScale.x > 1.02f);
        // Dragging a food off the full plate sends it home to sibling index a in the row and
        // clears slot 1 and isFull.
        Drop(fa, false);
        Near(home, fa.transform.position);
        Assert.Equal(p.a, fa.transform.GetSiblingIndex());
        Assert.False(pl.isPut[1] || pl.isFull);
        Drop(fa, true);
        // A third food dropped on the full plate is refused, and count stays [b, a] in slot order.
        Drop(foods[(p.a + 1) % 4], true);
        Assert.Equal(new[] { p.b, p.a }, pl.count);

        pl.SendMessage("OnMouseDrag");
        Host.Frame();
        // Once full, the plate follows the drag to x > 1 while keeping y 1 and z 0, and the food
        // in slot 0 moves with it.
        Assert.True(pl.transform.position.x > 1);
        Assert.Equal(new Vector2(1, 0), new Vector2(pl.transform.position.y, pl.transform.position.z));
        Near(pl.transform.GetChild(0).position, fb.transform.position);
        Serve(pl);
        Assert.False(pl.gameObject.activeSelf);
        Won(1.6f, errors);
    }

    [Fact]
    public void FoodOrderTakesTheOrderInTurnAndLosesOnAWrongFood()
    {
        // Food reloads the whole level, so the second half starts from a fresh plate and order.
        food[] foods = Food(out _);
        Level07_Panel p = Panel<Level07_Panel>();
        Drop(foods[p.a], true);
        Drop(foods[p.b], true);
        Serve(foods[0]._plate);
        Assert.True(GameManager.Instance.success);

        foods = Food(out _);
        p = Panel<Level07_Panel>();
        Drop(foods[p.a], true);
        // (a + 1) % 4 picks a different sweet, so serving two sweets is a wrong order. For
        // example, with a = 3 it picks food 0.
        Drop(foods[(p.a + 1) % 4], true);
        Serve(foods[0]._plate);
        Assert.True(Open(UIType.Fail_Panel));
        Assert.False(GameManager.Instance.success);
    }

    // ---- seats ----

    static level08_people[] Seats(out int errors, out seat[] seats)
    {
        Prefab(UIType.Level08_Panel, p =>
        {
            // CloseType.Hide keeps the panel object, so the tests can watch it go inactive again
            // after a drop.
            p.GetComponent<Level08_Panel>().closeType = CloseType.Hide;
            World.Children(World.Obj("c", p.transform).transform, 2, typeof(Text));
        });
        World.Boot();
        // Seeding before the level loads makes passenger placement repeat from run to run, which
        // the seat test relies on when it looks for the passenger headed to seat 7.
        UnityEngine.Random.InitState(11);
        errors = Level(8, UIType.Level08_Panel, () =>
        {
            Transform points = World.Obj("pointlist", null, typeof(level08_point)).transform;
            for (int i = 0; i < 9; i++)
            {
                // Lays out a 3 by 3 grid with x = i % 3 and z = i / 3, so point 7 is at (1, 0.5,
                // 2). Each seat shares its point's position and index.
                Vector3 at = new Vector3(i % 3, 0.5f, i / 3);
                World.Obj("p" + i, points).transform.position = at;
                GameObject s = Tagged("seat" + i, "LevelModel", typeof(BoxCollider), typeof(seat));
                s.transform.position = at;
                s.GetComponent<seat>().index = i;
            }
            World.Obj("pointManager", null, typeof(pointManager));
            World.Obj("start", null, typeof(level08_start));
        });
        seats = Enumerable.Range(0, 9).Select(i => GameObject.Find("seat" + i).GetComponent<seat>()).ToArray();
        level08_people[] ps = GameObject.Find("start").GetComponentsInChildren<level08_people>();
        // Reports each passenger to the seat under it, so the seats start out occupied.
        foreach (level08_people x in ps) At(x, seats).SendMessage("OnTriggerStay", x.GetComponent<Collider>());
        return ps;
    }

    /// <summary>
    /// Finds the seat within 0.001 units of the passenger. First throws if the passenger is not on
    /// a seat.
    /// </summary>
    static seat At(level08_people p, seat[] seats) { return seats.First(s => Vector3.Distance(s.transform.position, p.transform.position) < 1e-3f); }

    // Drags a passenger off its seat, over seat to, and releases it; the seat under it then feels it stay.
    static void Move(level08_people p, seat[] seats, int to, Action dragging = null)
    {
        // After release, the seat under the passenger is looked up again, so a refused move
        // reports the stay to the original seat.
        Collider c = p.GetComponent<Collider>();
        seat from = At(p, seats);
        p.SendMessage("OnMouseDrag");
        Host.Frame();
        from.SendMessage("OnTriggerExit", c);
        p.SendMessage("OnTriggerEnter", seats[to].GetComponent<Collider>());
        if (dragging != null) dragging();
        p.SendMessage("OnMouseUp");
        Host.Frame();
        At(p, seats).SendMessage("OnTriggerStay", c);
    }

    [Fact]
    public void SeatsPassengersFindTheirSeatsAndWin()
    {
        level08_people[] ps = Seats(out int errors, out seat[] seats);
        level08_point points = GameObject.Find("pointlist").GetComponent<level08_point>();
        // Three passengers stand on three different points, each at pointList[a], and each has a
        // target seat b that differs from a.
        Assert.Equal(3, ps.Length);
        Assert.Equal(3, ps.Select(x => x.a).Distinct().Count());
        foreach (level08_people x in ps)
        {
            Assert.Equal(points.pointList[x.a].transform.position, x.transform.position);
            Assert.NotEqual(x.a, x.b);
        }
        Level08_Panel panel = Panel<Level08_Panel>();
        Assert.False(panel.gameObject.activeSelf);
        level08_people first = ps.Single(x => x.b == 7);
        // The panel shows only while a passenger is held, and its text reads "6B" for this
        // passenger.
        Move(first, seats, 7, () =>
        {
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("6B", panel.text.text);
        });
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(points.pointList[7].transform.position, first.transform.position);
        // pointManager's index counts passengers in their target seats. Seating the rest wins.
        Assert.Equal(1, pointManager.instance.index);
        foreach (level08_people x in ps.Where(x => x != first)) Move(x, seats, x.b);
        Assert.True(GameManager.Instance.success);
        Won(1.1f, errors);
    }

    [Fact]
    public void SeatsRefuseATakenSeatAndUncountAPassengerWhoLeavesItsOwn()
    {
        level08_people[] ps = Seats(out int errors, out seat[] seats);
        level08_people x = ps[0];
        Vector3 home = x.transform.position;
        // A seat held by another passenger refuses the move and sends ps[0] back home.
        Move(x, seats, ps[1].a);
        Assert.Equal(home, x.transform.position);
        Move(x, seats, x.b);
        Assert.Equal(1, pointManager.instance.index);
        // Leaving its target seat lowers the count from 1 to 0 and puts the passenger back on its
        // start point.
        Move(x, seats, x.a);
        Assert.Equal(0, pointManager.instance.index);
        Assert.Equal(home, x.transform.position);
        // After a win, dragging and releasing a passenger must log no error.
        GameManager.Instance.success = true;
        ps[1].SendMessage("OnMouseDrag");
        ps[1].SendMessage("OnMouseUp");
        Assert.Empty(Host.Errors.Skip(errors));
    }
}
