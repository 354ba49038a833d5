// The start: does the host's part that Unity does on the device. It builds what scene 0 holds, runs
// frames at 60 a second, taps the start button (or, with "airport", the airport button) and tells
// what it saw until the next scene is active.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Creates the object with the given components already attached. A null parent leaves it at
    /// the scene root. SetParent with false keeps its local values instead of its world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Every scene here puts its UI under Canvas/UIRoot, and scenes 1 to 13 hold nothing but this
    /// pair.
    /// </summary>
    static Transform CanvasRoot()
    {
        GameObject canvas = Obj("Canvas", null, typeof(Canvas));
        return Obj("UIRoot", canvas.transform, typeof(RectTransform)).transform;
    }

    static void Scene0()
    {
        GameObject panel = Obj("Level00_LoadPanel", CanvasRoot(), typeof(Level00_LoadPanel));
        // The order matters, because Main taps child 3 (start) or child 5 (airport) by index.
        string[] children = { "loadImage", "title", "background", "start", "tips", "airport" };
        foreach (string child in children) Obj(child, panel.transform, typeof(Image));
        panel.GetComponent<Level00_LoadPanel>().loadImage = panel.transform.GetChild(0).gameObject;
        panel.transform.GetChild(0).GetComponent<Image>().enabled = false;
        GameObject sprites = Obj("SpriteList", null);
        for (int i = 0; i < 24; i++)
        {
            SpriteRenderer sprite = Obj("sprite" + i, sprites.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            sprite.sprite = Sprite.Create(new Texture2D(128, 128), new Rect(0, 0, 128, 128), Vector2.zero);
        }
        Obj("GameEntry", null, typeof(GameEntry));
    }

    static int Main(string[] args)
    {
        bool airport = args.Length > 0 && args[0] == "airport";
        Host.SetScene(0, Scene0);
        for (int i = 1; i <= 13; i++) Host.SetScene(i, () => CanvasRoot());
        Host.LoadScene(0);
        // Two frames let Start and at least one Update run on everything scene 0 built before its
        // hierarchy is read.
        Host.Frames(2);

        Console.WriteLine("Managers under " + GameObject.Find("Manager").name + ":");
        foreach (Transform manager in GameObject.Find("Manager").transform) Console.WriteLine("  " + manager.name);
        Console.Write("Panels on the stack in scene 0:");
        foreach (UIType type in Enum.GetValues(typeof(UIType)))
            if (UIManager.Instance.Check(type)) Console.Write(" " + type);
        Console.WriteLine();

        GameObject button = GameObject.Find("Level00_LoadPanel").transform.GetChild(airport ? 5 : 3).gameObject;
        // The level shown is the saved "level" key, or 1 when none is saved.
        Console.WriteLine("Tapping " + button.name + " (saved level " + PlayerPrefs.GetInt("level", 1) + ")");
        Host.Click(button);
        // At 1/60 s per frame, 600 frames give the load up to ten seconds. The loop ends early on
        // the frame the active scene leaves build index 0.
        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().buildIndex == 0; frame++) Host.Frame();

        Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().buildIndex);
        Console.WriteLine("GameDiff: " + GameManager.Instance.GameDiff);
        // Exit code 0 means the scene changed, and 1 means scene 0 was still active after the
        // wait.
        return SceneManager.GetActiveScene().buildIndex == 0 ? 1 : 0;
    }
}
