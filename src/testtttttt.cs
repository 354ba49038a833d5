/*
 * Registers the manager singletons on wake. Each Instance is read only after its own
 * RegistSingleton, since Instance is null until then. The language is set to Chinese and GameDiff
 * to 1 before PeopleManager is registered last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class testtttttt : MonoBehaviour {
    private void Awake() {

        Singleton<PlatformHelper>.RegistSingleton();
        Singleton<UIManager>.RegistSingleton();
        Singleton<LanguageManager>.RegistSingleton();
        Singleton<GameManager>.RegistSingleton();
        Singleton<DateManager>.RegistSingleton();
        Singleton<AudioManager>.RegistSingleton();
        Singleton<LanguageManager>.Instance.curLanugageType = LanguageType.CHINESE;
        Singleton<GameManager>.Instance.GameDiff = 1;
        Singleton<PeopleManager>.RegistSingleton();

    }
}
