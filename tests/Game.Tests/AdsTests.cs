/*
 * Drives the game's ad and platform code against fake Java classes registered with the host. Each
 * test registers a C# object under a Java class name, so the stub's AndroidJavaObject finds its
 * public methods by name. The test then checks the calls recorded in order and which C# handlers
 * ran. Results coming back from Java reach the handlers only after host frames run, so tests step
 * frames before asserting, and they unregister the classes in finally.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdsTests
{
    const string Api = "com.tomato.plugins.PluginAPI", Player = "com.unity3d.player.UnityPlayer";

    /// <summary>
    /// Plays the plugin's Java class. Its method names must match the names the game calls, since
    /// the stub looks up a public method by its exact name. Calls keeps every call as text, in
    /// order.
    /// </summary>
    public class Plugin
    {
        public readonly List<string> Calls = new List<string>();
        public AndroidJavaProxy Cb;
        public void exitGame() { Calls.Add("exit"); }
        public void showBanner() { Calls.Add("show"); }
        public void hideBanner() { Calls.Add("hide"); }
        /// <summary>
        /// Keeps the proxy so the test can act as the Java side and call OnResult on it.
        /// </summary>
        public void playScreenOrVideo(int pos, AndroidJavaProxy cb) { Calls.Add("play " + pos); Cb = cb; }
        public void sendEvent(string name, string value) { Calls.Add(name + " " + value); }
        public string getChannel() { Calls.Add("channel"); return "0001066"; }
    }

    public class Activity
    {
        public string Said;
        public bool canPlay(int pos) { return pos > 0; }
        public void say(string text) { Said = text; }
    }

    public class UnityPlayer { public Activity currentActivity = new Activity(); }

    /// <summary>
    /// Every test that uses the plugin starts from scene 1 with a new Plugin, so Calls starts
    /// empty.
    /// </summary>
    static Plugin Register()
    {
        World.Scene(1);
        Plugin java = new Plugin();
        Host.RegisterJavaClass(Api, java);
        return java;
    }

    [Fact]
    public void StartEventsAndARewardedVideoPassThroughThePluginBothWays()
    {
        Plugin java = Register();
        try
        {
            SdkManager sdk = PlatformHelper.GetSdk();
            PlatformHelper.Instance.SendMessage("Start");
            Assert.Equal(new[] { "loadsuccess ", "channel" }, java.Calls);
            Assert.Equal(3, sdk.regularData.interstOffTime);
            java.Calls.Clear();

            bool? won = null;
            sdk.PlatformCallBack(SdkManager.REWARD, r => won = r, r => won = false, -3);
            Assert.Equal("play -3", java.Calls[0]);
            // The result does not reach the handler at once: just after Invoke, won is still null.
            // Two frames later it is true, and the event for position -3 has been sent.
            java.Cb.Invoke("OnResult", new object[] { true });
            Assert.Null(won);
            Host.Frames(2);
            Assert.True(won);
            Assert.Equal("videoaded {pos:\"-3\"}", java.Calls[1]);
            java.Calls.Clear();

            sdk.PlatformCallBack(SdkManager.BANNER);
            sdk.PlatformCallBack(SdkManager.BANNERCLOSE);
            sdk.PlatformCallBack(SdkManager.INSERT, null, null, 2);
            Assert.Equal("android_0001066", sdk.GetChannel());
            // A key-up of Escape during one frame ends in exitGame, the last call recorded.
            Host.KeysUp.Add(KeyCode.Escape);
            Host.Frame();
            Assert.Equal(new[] { "show", "hide", "play 2", "insert {pos:\"2\"}", "channel", "exit" }, java.Calls);
        }
        finally { Host.RegisterJavaClass(Api, null); }
    }

    [Fact]
    public void AFailedOrMissingAdGoesToTheFailHandlerAndAThrowingHandlerSkipsOnlyItself()
    {
        Plugin java = Register();
        SdkManager sdk = PlatformHelper.GetSdk();
        List<string> got = new List<string>();
        try
        {
            sdk.PlatformCallBack(SdkManager.REWARD, r => got.Add("won"), r => got.Add("fail " + r), -4);
            java.Cb.Invoke("OnResult", new object[] { false });
            Host.Frames(2);
            Assert.Equal(new[] { "fail True" }, got);
            Assert.Equal("adfail {pos:\"-4\"}", java.Calls[1]);
        }
        finally { Host.RegisterJavaClass(Api, null); }

        // The plugin is no longer registered, so the same request fails. One frame later it
        // reaches the fail handler with true, and the channel comes back empty.
        sdk.PlatformCallBack(SdkManager.REWARD, r => got.Add("won"), r => got.Add("fail " + r), -4);
        Host.Frame();
        Assert.Equal(new[] { "fail True", "fail True" }, got);
        Assert.Equal("android_", sdk.GetChannel());

        // The first handler throws, yet the others in the same frame still run. A handler added
        // from inside a handler runs only on the following frame.
        PlatformHelper.Instance.AddHandler(() => { throw new System.Exception("handler"); });
        PlatformHelper.Instance.AddHandler(() => PlatformHelper.Instance.AddHandler(() => got.Add("next")));
        PlatformHelper.Instance.AddHandler(() => got.Add("after"));
        Host.Frame();
        Assert.Equal(new[] { "fail True", "fail True", "after" }, got);
        Host.Frame();
        Assert.Equal("next", got[3]);
    }

    [Fact]
    public void NativeUtilsCallTheCurrentActivity()
    {
        World.Boot();
        UnityPlayer player = new UnityPlayer();
        // The fake's currentActivity field is what the stub hands back for a GetStatic of that
        // name. canPlay gives true for 3 because 3 is above zero.
        Host.RegisterJavaClass(Player, player);
        GameObject go = World.Obj("AndroidNativeUtils", null, typeof(AndroidNativeUtils));
        try
        {
            Host.Frame();
            AndroidNativeUtils utils = go.GetComponent<AndroidNativeUtils>();
            Assert.True(utils.Call_bool("canPlay", 3));
            utils.Call("say", "hi");
            Assert.Equal("hi", player.currentActivity.Said);
        }
        finally
        {
            Host.RegisterJavaClass(Player, null);
            Object.Destroy(go);
        }
    }
}
