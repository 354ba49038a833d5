/*
 * Shows the level-failed panel. It reports the failure for the current build index, shows a banner
 * and plays the fail sound each time it is enabled. Its retry button restarts the same level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fail_Panel : UIBase
{

    GameObject retry_button;
    private void Awake()
    {
        PlatformHelper.GetSdk().SendEvent("fail_level", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        PlatformHelper.GetSdk().SendEvent("sp_failLevel", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        Init();
    }
    void Init()
    {
        PlatformHelper.GetSdk().PlatformCallBack("BANNER");
        retry_button = transform.GetChild(0).GetChild(2).gameObject;
        UIEventListener.Get(retry_button).onClick = ReTry;
    }
    private void OnEnable()
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.fail);
    }
    /// <summary>
    /// 重试按钮
    /// </summary>
    /// <param name="obj"></param>
    public void ReTry(GameObject obj)
    {
        // timeScale persists across scene loads, so it is set back to 1 before the reload.
        Time.timeScale = 1;
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        PlatformHelper.GetSdk().PlatformCallBack("BANNERCLOSE");
        // Closes the banner and sends the INSERT call with 2 just before the same scene is
        // reloaded.
        PlatformHelper.GetSdk().PlatformCallBack("INSERT", null, null, 2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


}
