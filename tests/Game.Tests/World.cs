using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: what scene 0 holds, a Canvas with its UIRoot in every other
/// scene, and small builders for the objects a scene or prefab holds. The game starts once per
/// process, as on the device.
/// </summary>
static class World
{
    static bool booted;

    // The people prefabs ship with the game, so PeopleManager finds them at boot.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void People()
    {
        for (int i = 1; i <= 8; i++)
        {
            string n = i.ToString();
            Host.RegisterPrefab("Prefabs/People/" + n, () => new GameObject(n, typeof(Animator), typeof(BoxCollider)) { tag = "Player" });
        }
    }

    public static void Boot()
    {
        if (booted) return;
        booted = true;
        for (int i = 1; i <= 13; i++) Host.SetScene(i, () => Canvas());
        Host.SetScene(0, Scene0);
        Host.LoadScene(0);
        // DateManager shuffles the store order over the first frames of a first run.
        do Host.Frame(); while (!PlayerPrefs.HasKey("StSprite"));
    }

    /// <summary>Loads a level scene now, with the objects the builder adds to its Canvas.</summary>
    public static void Scene(int buildIndex, Action build = null)
    {
        Boot();
        Host.SetScene(buildIndex, () => { Canvas(); if (build != null) build(); });
        Host.LoadScene(buildIndex);
    }

    public static Transform Canvas()
    {
        GameObject canvas = new GameObject("Canvas", typeof(Canvas));
        return Obj("UIRoot", canvas.transform, typeof(RectTransform)).transform;
    }

    public static Transform UIRoot { get { return GameObject.Find("Canvas").transform.Find("UIRoot"); } }

    static void Scene0()
    {
        Level00_LoadPanel panel = Obj("Level00_LoadPanel", Canvas(), typeof(Level00_LoadPanel)).GetComponent<Level00_LoadPanel>();
        Children(panel.transform, 6, typeof(Image));
        panel.loadImage = panel.transform.GetChild(0).gameObject;
        panel.loadImage.GetComponent<Image>().enabled = false;
        GameObject sprites = Obj("SpriteList", null);
        for (int i = 0; i < 24; i++)
            Obj("sprite" + i, sprites.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Sprite(i);
        Obj("GameEntry", null, typeof(GameEntry));
    }

    public static Sprite Sprite(int size)
    {
        return UnityEngine.Sprite.Create(new Texture2D(size + 1, size + 1), new Rect(0, 0, size + 1, size + 1), Vector2.zero);
    }

    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Adds count children named by index, each with the given components.</summary>
    public static void Children(Transform parent, int count, params Type[] components)
    {
        for (int i = 0; i < count; i++) Obj(parent.name + "_" + i, parent, components);
    }

    public static GameObject Child(GameObject go, params int[] path)
    {
        Transform t = go.transform;
        foreach (int i in path) t = t.GetChild(i);
        return t.gameObject;
    }
}
