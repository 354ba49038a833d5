/*
 * Sets global logging and frame rate in Awake, then in Start registers the game's manager
 * singletons and sets the interface language to Chinese.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEntry : MonoBehaviour
{
    private AsyncOperation asynOperate;

    #region Unity回调
    void Awake()
    {
        // Turns off logging through Debug's logger, including the exceptions PlatformHelper logs.
        Debug.unityLogger.logEnabled = false;
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        _Main();
    }
    #endregion


    #region 业务逻辑
    void _Main()
    {
        RegistSingle();
    }
    void RegistSingle()
    {
        Singleton<PlatformHelper>.RegistSingleton();
        Singleton<UIManager>.RegistSingleton();
        Singleton<LanguageManager>.RegistSingleton();
        Singleton<GameManager>.RegistSingleton();
        Singleton<DateManager>.RegistSingleton();
        Singleton<RewardsManager>.RegistSingleton();
        Singleton<AudioManager>.RegistSingleton();
        Singleton<PeopleManager>.RegistSingleton();

        // This writes PlayerPrefs through the setter, so any saved language choice is replaced on
        // every start.
        Singleton<LanguageManager>.Instance.curLanugageType = LanguageType.CHINESE;
    }

    #endregion
}
