/*
 * Drives the start scene. One frame after boot, the Manager object holds its eight child managers
 * and the load panel is on top of the UI stack. Panel buttons then load scenes. The level button
 * picks a scene and difficulty from the saved level, and the airport button opens scene 13.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartRegistersTheManagersAndLoadsTheSavedLevel()
    {
        World.Boot();
        Host.LoadScene(0);
        Host.Frame();

        GameObject manager = GameObject.Find("Manager");
        Assert.Equal(8, manager.transform.childCount);
        Assert.NotNull(manager.transform.Find("(singleton) PeopleManager").GetComponent<PeopleManager>());
        Assert.Equal(UIType.Level00_LoadPanel, UIManager.Instance.PeekUi().type);

        // Saved level 15 leads to build index 3 with difficulty 1.
        PlayerPrefs.SetInt("level", 15);
        GameObject panel = GameObject.Find("Level00_LoadPanel");
        Host.Click(panel.transform.GetChild(3).gameObject);
        // The load image turns on as soon as the button is clicked, before the new scene becomes
        // active.
        Assert.True(panel.GetComponent<Level00_LoadPanel>().loadImage.GetComponent<UnityEngine.UI.Image>().enabled);
        Host.Frames(3);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, GameManager.Instance.GameDiff);

        PlayerPrefs.SetInt("level", 30);
        GameManager.Instance.LoadScene();
        Host.Frames(3);
        // Only a range is checked, because level 30 may land on any of scenes 1 to 12.
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 12);
        Assert.Equal(2, GameManager.Instance.GameDiff);
    }

    [Fact]
    public void AirportButtonLoadsTheHouseScene()
    {
        World.Boot();
        Host.LoadScene(0);
        Host.Frame();
        Host.Click(GameObject.Find("Level00_LoadPanel").transform.GetChild(5).gameObject);
        Host.Frames(3);
        Assert.Equal(13, SceneManager.GetActiveScene().buildIndex);
    }
}
