/*
 * Plays levels 1 to 4 through their own scripts in scenes built for each test. Every builder calls
 * Setup, which boots the managers, sets the difficulty and registers panel prefabs under
 * Prefabs/UIPanel/, and then creates the objects the level scripts look for, keeping the key ones
 * in static fields. Tests advance time with Host and send Unity messages such as OnMouseDrag or
 * OnTriggerEnter by hand in place of physics and input. Each test ends by checking which result
 * panel is open and that Host.Errors stayed empty. A builder overwrites the statics, so it must
 * run before anything reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Thing = collider.collider_thing;

// Levels 1-4: ticket desk, passport check, ring flight, car loading.
public class Levels1To4Tests
{
    /// <summary>
    /// The tag is set before AddComponent, so the component already sees it when it starts. An
    /// existing T, such as the Transform every object has, is reused instead of added.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
    {
        GameObject go = World.Obj(name, parent);
        go.tag = tag;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
    static bool Open(UIType t) { return UIManager.Instance.Check(t); }
    static GameObject Kid(Component c, params int[] path) { return World.Child(c.gameObject, path); }

    /// <summary>
    /// Each entry in kids adds one child to the panel with that many grandchildren, in order, so
    /// Kid(p, i, j) reaches them. more runs last, once the children exist.
    /// </summary>
    static void Panel<T>(UIType type, Action<T> more, params int[] kids) where T : UIBase
    {
        Host.RegisterPrefab("Prefabs/UIPanel/" + type, () =>
        {
            T p = Add<T>(type.ToString());
            foreach (int k in kids) World.Children(Add<Transform>("c", p.transform), k);
            if (more != null) more(p);
            return p.gameObject;
        });
    }

    static void Setup(int diff)
    {
        World.Boot();
        // Clearing Host.Errors means each test's final Assert.Empty sees only errors from its own
        // run.
        Host.Errors.Clear();
        GameManager.Instance.GameDiff = diff;
        Panel<UIBase>(UIType.Success_Panel, null);
        Panel<Fail_Panel>(UIType.Fail_Panel, null, 3);
    }

    static void Particle() { Add<particle>("ps", null, "particle").gameObject.AddComponent<ParticleSystem>(); }

    // ---- level 1: ticket desk ----
    static Level01_computer_Panel pc;
    static Level01_dialog_Panel dialog;
    static Level01_select_place places;
    static Level01_triggle hand;

    static Level_01_mainPeople Desk(int diff)
    {
        Setup(diff);
        // The panel's single child starts hidden. Part 4 is hidden, part 6 carries a Slider, and
        // part 7 is the card that is pressed and held.
        Panel<Level01_Panel>(UIType.Level01_Panel, p =>
        {
            p.tag = "mainPanel";
            Kid(p, 0).SetActive(false);
            Kid(p, 0, 4).SetActive(false);
            Kid(p, 0, 6).AddComponent<Slider>();
        }, 8);
        Level_01_mainPeople mp = null;
        World.Scene(1, () =>
        {
            Add<CreateM>("CreateM").type = UIType.Level01_Panel;
            Particle();
            Level01_Camera rig = Add<Level01_Camera>("rig");
            Add<Camera>("cam", rig.transform, "MainCamera");
            Add<Transform>("c1", rig.transform);
            // The camera starts at z 0, with c2 at z 1. Order checks that the view moves to z 1
            // when the computer opens and back to 0 when the order is confirmed.
            Add<Transform>("c2", rig.transform).position = V(0, 0, 1);
            Transform hints = Add<Transform>("hints", null, "3Dcanvas");
            World.Children(hints, 4);
            Transform box = Add<Transform>("box", Add<Transform>("3DCanvas"));
            dialog = Add<Level01_dialog_Panel>("dialog", box);
            World.Children(dialog.transform, 4, typeof(Text));
            pc = Add<Level01_computer_Panel>("computer", box);
            // The computer has eight children: 1 holds seven place buttons (the first hidden), 3
            // is buy_ticket, 4 holds the count Text at 4/2 starting at 1, and 7 shows once the
            // ticket prints. All but child 0 start hidden.
            World.Children(pc.transform, 8);
            World.Children(pc.transform.GetChild(4), 3);
            Kid(pc, 4, 2).AddComponent<Text>().text = "1";
            places = Kid(pc, 1).AddComponent<Level01_select_place>();
            World.Children(places.transform, 7);
            Kid(places, 0).SetActive(false);
            places.buy_ticket = Kid(pc, 3);
            places.finger2 = hints.GetChild(1).gameObject;
            for (int i = 1; i < 8; i++) Kid(pc, i).SetActive(false);
            pc._camera = rig.gameObject;
            pc._entry_key = Add<Animator>("key").gameObject;
            pc.ticket = Add<Level01_ticket>("ticket", null, "ticket").gameObject;
            pc.ticket.AddComponent<BoxCollider>().transform.position = V(0, 0, 2);
            pc.ticket.SetActive(false);
            mp = Add<Level_01_mainPeople>("people");
            // desk and exit are the passenger root's children 0 and 1. The tests read the
            // passengers served from children 3 and then 2, and a served passenger ends at exit's
            // x of -0.5.
            Add<Transform>("desk", mp.transform).position = V(0, 0, 0.3f);
            Add<Transform>("exit", mp.transform).position = V(-0.5f, 0, 0.3f);
            mp.dialog_panel = dialog.gameObject;
            mp.computer_panel = pc.gameObject;
            hand = Add<Level01_triggle>("hand");
            hand._people01 = pc.people = mp.transform;
            dialog.gameObject.SetActive(false);
            pc.gameObject.SetActive(false);
        });
        return mp;
    }

    /// <summary>
    /// The count is stepped with AddCount or ReduceCount from the value shown (starting at 1) until
    /// it equals count. Place buttons are 1-based.
    /// </summary>
    static void Order(int place, int count)
    {
        pc.Click_Start();
        Host.Seconds(0.6f);
        Assert.Equal(1f, Camera.main.transform.position.z, 1);
        places.Select_Place(place);
        pc.Enter_KeyButton();
        Text n = Kid(pc, 4, 2).GetComponent<Text>();
        while (int.Parse(n.text) < count) pc.AddCount();
        while (int.Parse(n.text) > count) pc.ReduceCount();
        pc.Enter_KeyButton();
        Host.Seconds(0.8f);
        Assert.Equal(0f, Camera.main.transform.position.z, 1);
    }

    [Fact]
    public void TicketDeskServesEachPassengerThenWins()
    {
        // Difficulty 1 brings two passengers, each asking for dialog.a tickets to place dialog.b.
        // After a correct order the card is held for 1.1 s. The printed ticket is dragged off the
        // desk and touched to the hand, and Success walks the passenger out to exit. Success opens
        // 1.1 s after the last one.
        Level_01_mainPeople mp = Desk(1);
        for (int k = 0; k < 2; k++)
        {
            Host.Seconds(1.2f);
            Assert.True(dialog.gameObject.activeSelf);
            Assert.Equal(dialog.a.ToString(), Kid(dialog, 2).GetComponent<Text>().text);
            Order(dialog.b + 1, dialog.a);
            Animator man = mp.transform.GetChild(3 - k).GetComponent<Animator>();
            Assert.True(man.GetBool("nod"));
            pc.Credit_CardButton();
            GameObject card = Kid(UIManager.Instance.GetPanelByType(UIType.Level01_Panel).uiBase, 0, 7);
            Host.PointerDown(card);
            Host.Seconds(1.1f);
            Host.PointerUp(card);
            Host.Seconds(1.1f);
            Assert.True(pc.ticket.activeSelf && Kid(pc, 7).activeSelf);
            pc.ticket.SendMessage("OnMouseDown");
            pc.ticket.SendMessage("OnMouseDrag");
            Host.MousePosition = V(100, 100, 0);
            Host.Frame();
            Assert.NotEqual(0f, pc.ticket.transform.position.y);
            hand.SendMessage("OnTriggerEnter", pc.ticket.GetComponent<Collider>());
            Assert.True(!pc.ticket.activeSelf && man.GetBool("success"));
            man.SendMessage("Success");
            Host.Seconds(1.2f);
            Assert.False(man.gameObject.activeSelf || pc.gameObject.activeSelf);
            Assert.Equal(-0.5f, man.transform.position.x, 1);
        }
        Host.Seconds(1.1f);
        Assert.True(Open(UIType.Success_Panel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TicketDeskWrongPlaceOrCountMakesThePassengerHandleAndFails()
    {
        // At difficulty 0 a wrong place shows the destination error and sets handle. The trigger
        // is reset so that the count error (0 tickets) can be seen setting it again, and Fail then
        // opens the fail panel.
        Level_01_mainPeople mp = Desk(0);
        Host.Seconds(1.2f);
        Animator man = mp.transform.GetChild(2).GetComponent<Animator>();
        Text msg = Kid(dialog, 1).GetComponent<Text>();
        Order(dialog.b == 0 ? 2 : 1, dialog.a);
        Assert.Equal("目的地错误", msg.text);
        Assert.True(dialog.gameObject.activeSelf && man.GetBool("handle") && !Kid(dialog, 2).activeSelf);
        man.ResetTrigger("handle");
        Order(dialog.b + 1, 0);
        Assert.Equal("机票数量错误", msg.text);
        Assert.True(man.GetBool("handle") && !Kid(pc, 5).activeSelf);
        man.SendMessage("Fail");
        Assert.True(Open(UIType.Fail_Panel));
        Assert.Empty(Host.Errors);
    }

    // ---- level 2: passport check ----
    static scanner scan;
    static card idCard;
    static SpriteRenderer mark;

    static level02_main_people Passport(int diff)
    {
        Setup(diff);
        // Level02_Panel gets five children, the second with three kids. GroundPanel gets ten, with
        // the second one's three kids given one more child each and child 8 a Text.
        Panel<Level02_Panel>(UIType.Level02_Panel, p => p.tag = "mainPanel", 0, 3, 0, 0, 0);
        Panel<GroundPanel>(UIType.GroundPanel, g =>
        {
            foreach (Transform k in g.transform.GetChild(1)) World.Children(k, 1);
            Kid(g, 8).AddComponent<Text>();
            g.flyKey = Kid(g, 0); g.lightKey = Kid(g, 1); g.skip = Kid(g, 2); g.reset = Kid(g, 3);
            g.reset_panel = Kid(g, 4); g.reset_button = Kid(g, 5); g.priv = Kid(g, 6);
        }, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0);
        level02_main_people mp = null;
        World.Scene(2, () =>
        {
            Particle();
            Add<Camera>("cam", null, "MainCamera").transform.position = V(0, 0, -5);
            World.Children(Add<Transform>("hints", null, "3Dcanvas"), 2);
            mp = Add<level02_main_people>("people");
            // Spots 0, 1 and 2 stand at x 0, 1 and -1, z 1. A passenger answered under panel index
            // i ends at root child 1 + i.
            for (int i = 0; i < 3; i++) Add<Transform>("spot", mp.transform).position = V(i == 2 ? -1 : i, 0, 1);
            Transform det = Add<Transform>("detect");
            // detect starts at z -1 and is at the origin once the passport opens. The card's
            // texture is one of the eight passenger textures, chosen by mp.index.
            det.position = V(0, 0, -1);
            Add<Transform>("body", det);
            scan = Add<BoxCollider>("scanner", det).gameObject.AddComponent<scanner>();
            idCard = Add<MeshRenderer>("card", det).gameObject.AddComponent<card>();
            idCard.GetComponent<MeshRenderer>().material = new Material();
            idCard.tf = mp.transform;
            for (int i = 0; i < 8; i++) idCard.peopleCard.Add(new Texture2D(1, 1));
            mark = Add<BoxCollider>("mark", det, "LevelModel").gameObject.AddComponent<SpriteRenderer>();
            mark.gameObject.SetActive(false);
        });
        return mp;
    }

    // Walks the passenger at child `man` up, checks the passport and answers; returns the panel's index.
    static int Inspect(level02_main_people mp, int man, bool right)
    {
        Host.Seconds(1.6f);
        Level02_Panel p = (Level02_Panel)UIManager.Instance.GetPanelByType(UIType.Level02_Panel).uiBase;
        Assert.True(Open(UIType.GroundPanel));
        Host.Click(Kid(p, 0));
        Assert.Same(idCard.peopleCard[mp.index[man - 3]], idCard.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        Host.Seconds(0.5f);
        Assert.Equal(Vector3.zero, scan.transform.parent.position);
        scan.SendMessage("OnMouseDrag");
        Host.Frame();
        // The mark shows only for panel index 1. Scanning it makes it opaque and shows panel child
        // 2.
        Assert.Equal(p.index == 1, mark.gameObject.activeSelf);
        if (mark.gameObject.activeSelf)
        {
            scan.SendMessage("OnTriggerEnter", mark.GetComponent<Collider>());
            Assert.True(mark.color.a == 1 && Kid(p, 2).activeSelf);
        }
        scan.SendMessage("OnMouseUp");
        int index = p.index;
        // With panel index i, button 3 + i is the right answer and 4 - i the wrong one, so indexes
        // 0 and 1 swap buttons 3 and 4.
        Host.Click(Kid(p, right ? 3 + index : 4 - index));
        return index;
    }

    [Fact]
    public void PassportCheckPassesOrRefusesEachPassengerThenWins()
    {
        World.Boot();
        // DateManager draws the store order over frames after boot; the seed is set once it is saved.
        for (int i = 0; i < 300 && !PlayerPrefs.HasKey("StSprite"); i++) Host.Frame();
        UnityEngine.Random.InitState(3);
        level02_main_people mp = Passport(1);
        List<int> choices = new();
        for (int k = 4; k >= 3; k--)
        {
            choices.Add(Inspect(mp, k, true));
            Animator man = mp.transform.GetChild(k).GetComponent<Animator>();
            Assert.True(man.GetBool("success") && GameManager.Instance.success);
            man.SendMessage("Success");
            Host.Seconds(1.6f);
            Assert.True(Vector3.Distance(mp.transform.GetChild(1 + choices.Last()).position, man.transform.position) < 0.03f);
        }
        // Seed 3 gives the two passengers different panel indexes, one each.
        Assert.Equal(new[] { 0, 1 }, choices.OrderBy(c => c));
        Host.Seconds(1.1f);
        Assert.True(Open(UIType.Success_Panel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PassportCheckWrongChoiceMakesThePassengerHandleAndFails()
    {
        level02_main_people mp = Passport(0);
        // A scanner release before any drag must not raise errors, which the final Host.Errors
        // check covers.
        scan.SendMessage("OnMouseUp");
        Inspect(mp, 3, false);
        Animator man = mp.transform.GetChild(3).GetComponent<Animator>();
        Assert.True(man.GetBool("handle") && !man.GetBool("success") && !GameManager.Instance.success);
        man.SendMessage("Fail");
        Assert.True(Open(UIType.Fail_Panel));
        Assert.Empty(Host.Errors);
    }

    // ---- level 3: ring flight ----
    static player plane;

    static collider[] Flight(params Thing[] things)
    {
        Setup(0);
        collider[] cs = new collider[things.Length];
        World.Scene(3, () =>
        {
            Particle();
            Add<Camera>("cam", null, "MainCamera").transform.position = V(0, 1, -5);
            plane = Add<BoxCollider>("plane", null, "Player").gameObject.AddComponent<player>();
            // Things stand 2 units apart along z from z 2. Each has two children, and the second
            // stays hidden until the thing is passed. The plane is then grabbed with the mouse at
            // screen centre.
            for (int i = 0; i < things.Length; i++)
            {
                cs[i] = Add<collider>("thing");
                cs[i].thing = things[i];
                cs[i].transform.position = V(0, 0, 2 * i + 2);
                World.Children(cs[i].transform, 2);
                Kid(cs[i], 1).SetActive(false);
            }
        });
        Host.Frame();
        plane.SendMessage("OnMouseDrag");
        Host.MousePosition = V(Screen.width / 2, Screen.height / 2, 0);
        return cs;
    }

    static void Fly(collider c)
    {
        // The 200-frame cap stops the loop when the plane never reaches the thing's z; the trigger
        // is then sent by hand.
        for (int i = 0; i < 200 && plane.transform.position.z < c.transform.position.z; i++) Host.Frame();
        c.SendMessage("OnTriggerEnter", plane.GetComponent<Collider>());
    }

    [Fact]
    public void RingFlightThroughRingAndWallToTheTerminalWins()
    {
        // From the screen centre the plane holds height 1.75, 5 units ahead of the camera. The
        // ring shows its passed child and sets through. The wall then clears through and sets
        // speed 6 without failing. After the terminal and release, success comes between 1.9 and
        // 2.1 s.
        collider[] cs = Flight(Thing.circle, Thing.wall, Thing.terminal);
        Host.Frame();
        Assert.Equal(1.75f, plane.transform.position.y, 3);
        Assert.Equal(5f, plane.transform.position.z - Camera.main.transform.position.z, 3);
        Fly(cs[0]);
        Assert.True(plane.through && Kid(cs[0], 1).activeSelf && !Kid(cs[0], 0).activeSelf);
        Fly(cs[1]);
        Assert.True(!plane.through && plane.speed == 6);
        Fly(cs[2]);
        plane.SendMessage("OnMouseUp");
        Host.Seconds(1.9f);
        Assert.False(Open(UIType.Success_Panel));
        Host.Seconds(0.2f);
        Assert.True(Open(UIType.Success_Panel) && !Open(UIType.Fail_Panel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RingFlightStopsAndFailsAtAWallWithoutRingOrAPlane()
    {
        // A wall reached without a ring just before it, or a plane thing, stops the plane at speed
        // 0 and opens the fail panel. Each case rebuilds the scene.
        foreach (Thing[] things in new[] { new[] { Thing.circle, Thing.wall, Thing.wall }, new[] { Thing.plane } })
        {
            foreach (collider c in Flight(things)) Fly(c);
            float z = plane.transform.position.z;
            Host.Frame();
            Assert.True(plane.speed == 0 && Math.Abs(plane.transform.position.z - z) < 1e-3);
            Assert.True(Open(UIType.Fail_Panel));
        }
        Assert.Empty(Host.Errors);
    }

    // ---- level 4: car loading ----
    static level04_peopleList list;
    static level04_car car;
    static List<level04_people> riders;
    static Collider[] gates;
    /// <summary>
    /// Holds the passenger and trigger pairs already entered, so Run sends OnTriggerEnter once per
    /// approach.
    /// </summary>
    static readonly HashSet<(Component, Collider)> inside = new();

    static void Cars(int n)
    {
        Setup(0);
        // The panel's child 2 carries the trip Text.
        Panel<Level04_Panel>(UIType.Level04_Panel, p => Kid(p, 2).AddComponent<Text>(), 3, 0, 0);
        World.Scene(4, () =>
        {
            Particle();
            Add<CreateM>("CreateM").type = UIType.Level04_Panel;
            car = Add<level04_car>("Car");
            Transform body = Add<Transform>("body", car.transform);
            World.Children(body, 3);
            // The car body has three children; child 1 is the part that shifts while boarding, and
            // child 2 carries the Respawn collider and gains a Rigidbody on explosion. The route
            // runs (-4,0,0), (0,0,0), (0,0,5), (3,0,5), (3,0,0).
            Kid(body, 2).AddComponent<BoxCollider>().tag = "Respawn";
            foreach (Vector3 v in new[] { V(-4, 0, 0), V(0, 0, 0), V(0, 0, 5), V(3, 0, 5), V(3, 0, 0) })
                Add<Transform>("point", car.transform).position = v;
            car.explodePoint = Add<Transform>("boom");
            car.explodePoint.position = V(0, -1, 0);
            list = Add<level04_peopleList>("people");
            list.peoplePoint = Add<Transform>("points");
            Add<Transform>("stop", list.peoplePoint);
            Add<Transform>("gate", list.peoplePoint).position = V(0, 0, 6);
            // The gates are the car trigger on the body and the plane trigger at z 6. The n
            // passengers stand 0.5 apart from x 0.6.
            gates = new Collider[] { Add<BoxCollider>("carTriggle", body), Add<BoxCollider>("planeTriggle", list.peoplePoint.GetChild(1)) };
            for (int i = 0; i < n; i++)
                World.Obj("man", list.transform, typeof(NavMeshAgent), typeof(SphereCollider), typeof(Rigidbody)).transform.position = V(0.6f + 0.5f * i, 0, 0);
        });
        riders = list.GetComponentsInChildren<level04_people>().ToList();
        inside.Clear();
    }

    // Runs frames, sending OnTriggerEnter to a passenger as it comes within reach of a trigger.
    static void Run(float seconds, Func<bool> until = null)
    {
        // In 0.05 s steps, a passenger within 0.3 units of a gate gets OnTriggerEnter once, and
        // moving out of range lets it trigger again. Destroyed passengers compare equal to null
        // and are skipped.
        for (float t = 0; t < seconds && (until == null || !until()); t += 0.05f)
        {
            Host.Frame(0.05f);
            foreach (level04_people r in riders)
                foreach (Collider g in gates)
                {
                    if (r == null) continue;
                    if (Vector3.Distance(r.transform.position, g.transform.position) >= 0.3f) inside.Remove((r, g));
                    else if (inside.Add((r, g))) r.SendMessage("OnTriggerEnter", g);
                }
        }
    }

    static void Touch(TouchPhase phase)
    {
        // The touch stays in place across frames until the next call or a clear.
        Host.Touches.Clear();
        Host.Touches.Add(new Touch { phase = phase });
    }

    static void Board(Func<bool> until)
    {
        // Waits 1.1 s, then holds a touch for up to 3 s or until until() returns true.
        Run(1.1f);
        Touch(TouchPhase.Stationary);
        Run(3, until);
    }

    static Level04_Panel Release()
    {
        Touch(TouchPhase.Ended);
        Run(0.05f);
        Host.Touches.Clear();
        return (Level04_Panel)UIManager.Instance.GetPanelByType(UIType.Level04_Panel).uiBase;
    }

    [Fact]
    public void CarLoadingDeliversEveryPassengerAndWins()
    {
        // A hold that ends at once leaves three trips. Holding until both board shifts body child
        // 1 to x -0.05. Release puts it back to 0, shows (2/3) and hides panel part 0/2. 13 s
        // later both riders are destroyed, none wait and success opens.
        Cars(2);
        Transform right = car.transform.GetChild(0).GetChild(1);
        Board(() => true);
        Assert.Equal(3, Release().CarVehicles);
        Board(() => list.carPeople == 2);
        Assert.Equal(-0.05f, right.localPosition.x, 3);
        Level04_Panel panel = Release();
        Assert.Equal(0f, right.localPosition.x, 3);
        Assert.Equal("(2/3)", Kid(panel, 2).GetComponent<Text>().text);
        Assert.False(Kid(panel, 0, 2).activeSelf);
        Run(13);
        Assert.True(riders.All(r => r == null) && list.waitPeople == 0);
        Assert.True(Open(UIType.Success_Panel) && !Open(UIType.Fail_Panel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarLoadingFailsWhenTripsRunOutWithPassengersWaiting()
    {
        // Four passengers take three one-seat trips. After each trip the wait count falls to 3, 2
        // and then 1, and canClose turns true only on the last trip. The passenger left behind
        // makes the level fail.
        Cars(4);
        for (int k = 0; k < 3; k++)
        {
            Board(() => list.carPeople == 1);
            Release();
            Run(12);
            Assert.Equal(3 - k, list.waitPeople);
            Assert.Equal(k == 2, car.canClose);
        }
        Assert.True(Open(UIType.Fail_Panel) && !Open(UIType.Success_Panel));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarLoadingSeventeenthBoarderExplodesTheCarAndFails()
    {
        // Seventeen boarders explode the car, yet release still reports three trips. 1.1 s later
        // the fail panel is open, every rider's NavMeshAgent is off and its Rigidbody is moving,
        // and body child 2 has gained a Rigidbody.
        Cars(17);
        Board(() => car.isExplode);
        Assert.Equal(17, list.carPeople);
        Assert.Equal(3, Release().CarVehicles);
        Run(1.1f);
        Assert.True(Open(UIType.Fail_Panel));
        Assert.All(riders, r => Assert.True(!r.GetComponent<NavMeshAgent>().enabled && r.GetComponent<Rigidbody>().velocity != Vector3.zero));
        Assert.NotNull(car.transform.GetChild(0).GetChild(2).GetComponent<Rigidbody>());
        Assert.Empty(Host.Errors);
    }
}
