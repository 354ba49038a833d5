/*
 * Drives the in-level overlay. It reports level start, labels the level from GameManager's index
 * and binds five buttons. Each enable redraws the flying key and three light-key slots from
 * DateManager's saved counts. Tapping the flying key hides it and adds one light key to the count
 * stored in PlayerPrefs. Skipping plays a rewarded ad and, only on success, advances and loads
 * through GameManager. Reset opens a confirm panel whose button reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class GroundPanel : UIBase {

    public GameObject flyKey, lightKey, skip, reset, reset_panel, reset_button,priv;
    Text level_text;
	// Use this for initialization
	void Awake () {
        PlatformHelper.GetSdk().SendEvent("enter_level", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        PlatformHelper.GetSdk().SendEvent("sp_startLevel", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        Init();
	}
    void Init()
    {
        level_text = transform.GetChild(8).GetComponent<Text>();
        // Builds the level label from GameManager's index, e.g. index 4 gives 第4关.
        level_text.text = "第" + Singleton<GameManager>.Instance.index + "关";
        UIEventListener.Get(flyKey, false).onClick = ClickFlyKey;
        UIEventListener.Get(skip).onClick = ClickSkip;
        UIEventListener.Get(reset).onClick = ClickReset;
        UIEventListener.Get(reset_button).onClick = ClickResetButton;
        UIEventListener.Get(priv).onClick = ClickPriv;
    }

    private void OnEnable()
    {
        print("激活");
        // Runs on every enable, not only on first wake, so the key display follows the saved
        // amounts.
        SetFlyKey(Singleton<DateManager>.Instance.LoadFlyKeyAmount());
        SetLightKey(Singleton<DateManager>.Instance.LoadLightKeyAmount());
        print(Singleton<DateManager>.Instance.LoadLightKeyAmount());
    }
    /// <summary>
    /// 飞行钥匙
    /// </summary>
    /// <param name="obj"></param>
    public void ClickFlyKey(GameObject obj)
    {
        flyKey.SetActive(false);
        // Reloads the count from the LightKey preference before adding one, so a stored 2 becomes
        // 3 and fills every slot.
        Singleton<DateManager>.Instance.key_light_amount = PlayerPrefs.GetInt("LightKey");
        Singleton<DateManager>.Instance.key_light_amount++;
        SetLightKey(Singleton<DateManager>.Instance.key_light_amount);
    }
    /// <summary>
    /// 跳过
    /// </summary>
    /// <param name="obj"></param>
    public void ClickSkip(GameObject obj)
    {
        PlatformHelper.GetSdk().SendEvent("jumplevel_click", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        // Shares the ad path with ClickSkipButton; passing null is fine because that method
        // ignores its argument.
        ClickSkipButton(null);
    }
    public void ClickSkipButton(GameObject obj)
    {
        PlatformHelper.GetSdk().SendEvent("jumplevel_play", "", "");
        // The ad result is delivered to SkipScene, with -1 passed through as given.
        PlatformHelper.GetSdk().PlatformCallBack("REWARD", SkipScene, null, -1);
    }
    void SkipScene(bool res)
    {
        // A false result keeps the player on the current level.
        if (!res) { return; }
        Singleton<GameManager>.Instance.AddLevel();
        Singleton<GameManager>.Instance.LoadScene();
        // The success event is sent only after the level advance and scene load were requested.
        PlatformHelper.GetSdk().SendEvent("jumplevel_successad", "", "");
    }
    public void ClickReset(GameObject obj)
    {
        reset_panel.SetActive(true);
    }
    public void ClickResetButton(GameObject obj)
    {
        // Reloads by build index, so the level restarts from its initial scene state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void ClickPriv(GameObject obj)
    {
        transform.GetChild(9).gameObject.SetActive(true);
    }
    public void SetFlyKey(int amount)
    {
        // Only an amount of exactly 1 shows the flying key; 0, 2 or more hide it.
        if(amount==1)
        { 
            flyKey.SetActive(true);
        }
        else
             flyKey.SetActive(false);
    }
    public void SetLightKey(int amount)
    {
        // Lights the first N of three slots; e.g. 2 turns on slots 0 and 1 and clears slot 2.
        // Values outside 0 to 3 match no case and leave the slots as they were.
        switch (amount)
        {
            case 0:
                lightKey.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                lightKey.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                lightKey.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                break;
            case 1:
                lightKey.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                lightKey.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                lightKey.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                break;
            case 2:
                lightKey.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                lightKey.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                lightKey.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                print("2个钥匙");
                break;
            case 3:
                lightKey.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                lightKey.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                lightKey.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                // With all three slots full, the flying key is also hidden so it cannot add a
                // fourth.
                flyKey.SetActive(false);
                break;
        }
    }
}
