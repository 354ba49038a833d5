/*
 * Tests save persistence through PlayerPrefs. The first test clears all prefs and launches scene
 * 13, then checks which keys that first launch writes. It runs frames until the sprite order is
 * stored, changes some values, relaunches and checks that they come back. The second test
 * round-trips PlayerPrefsX arrays and vectors as bar-separated strings and checks the defaults
 * returned for missing keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void AFirstRunSeedsTheSavesAndALaterRunReadsThemBack()
    {
        World.Scene(13);
        // Wiping every key makes the next launch a true first run, so the seeded arrays and the
        // missing StSprite key come from that launch alone.
        PlayerPrefs.DeleteAll();
        // A fixed seed keeps any random order drawn during launch the same on every run.
        Random.InitState(7);
        DateManager d = HouseTests.Relaunch();
        Assert.Equal(new[] { 24, 24, 9 }, new[] { "Car", "Store", "House" }.Select(k => PlayerPrefsX.GetBoolArray(k).Length));
        Assert.True(PlayerPrefs.HasKey("money") && PlayerPrefs.HasKey("onlineMoney") && !PlayerPrefs.HasKey("StSprite"));
        // StSprite is absent right after launch, so frames must run before the stored order
        // exists.
        Host.Frames(300);
        int[] order = PlayerPrefsX.GetIntArray("StSprite");
        // Sorting the stored order must give 0 to 23, so it is a permutation of the 24 store
        // slots.
        Assert.Equal(Enumerable.Range(0, 24), order.OrderBy(i => i));
        Assert.Equal(order, d.StoreList);
        Assert.Equal(Enumerable.Range(1, 24), RewardsManager.Instance.SpriteList.Select(s => s.texture.width));
        // GetCurSprite(5) returns the sprite at index order[5], not at index 5.
        Assert.Same(RewardsManager.Instance.SpriteList[order[5]], RewardsManager.Instance.GetCurSprite(5));

        d.ChangeMoneyAmont(40);
        d.ChangeMoneyAmont(-15);
        d.box_amount = 0.5f;
        d.key_light_amount = 2;
        d.SaveSuccessAmount();
        d.carIndex[3] = d.storeIndex[4] = true;
        Assert.Contains("owncollect", HouseTests.Played(d.SaveCarAmount));

        d = HouseTests.Relaunch();
        Assert.Equal(order, d.StoreList);
        // Money starts at zero here, so adding 40 and then subtracting 15 leaves 25.
        Assert.Equal(new[] { 25, 1, 2 }, new[] { d.money_amount, d.key_fly_amount, d.key_light_amount });
        Assert.Equal(0.5f, d.box_amount);
        Assert.True(d.carIndex[3] && d.storeIndex[4] && !d.carIndex[4]);
        d.SaveSuccessAmount();
        Assert.Equal(0, PlayerPrefs.GetInt("FlyKey"));
    }

    [Fact]
    public void ArraysRoundTripThroughTheirBarStringsAndMissingKeysGiveDefaults()
    {
        PlayerPrefsX.SetIntArray("t.int", 3, -1, 20);
        PlayerPrefsX.SetBoolArray("t.bool", true, false);
        // Each array is stored as one string with its elements joined by bars.
        Assert.Equal("3|-1|20 True|False", PlayerPrefs.GetString("t.int") + " " + PlayerPrefs.GetString("t.bool"));
        // With no elements, SetIntArray returns false.
        Assert.False(PlayerPrefsX.SetIntArray("t.int"));
        // When the key exists, the stored values win over the default and the length.
        Assert.Equal(new[] { 3, -1, 20 }, PlayerPrefsX.GetIntArray("t.int", 0, 5));
        Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("t.bool", true, 5));
        PlayerPrefsX.SetVector3("t.v", new Vector3(1.5f, -2, 0.25f));
        Assert.Equal(new Vector3(1.5f, -2, 0.25f), PlayerPrefsX.GetVector3("t.v"));

        // A missing key with no default gives an empty array rather than null.
        Assert.Empty(PlayerPrefsX.GetBoolArray("t.none"));
        Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("t.none", true, 2));
        Assert.Equal(new[] { 7 }, PlayerPrefsX.GetIntArray("t.none", 7, 1));
        Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("t.none"));
        PlayerPrefsTool.SetBool("t.tool", true);
        Assert.True(PlayerPrefs.GetInt("t.tool") == 1 && PlayerPrefsTool.GetBool("t.tool") && PlayerPrefsTool.GetBool("t.none", true));
    }
}
