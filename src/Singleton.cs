/*
 * Holds one registered component per type T. RegistSingleton must run before Instance is read. It
 * creates a named GameObject under a shared "Manager" root that survives scene loads, then adds T
 * to it. Instance only returns that stored component, and returns null once OnDestroy has run on a
 * Singleton of the same T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static object _lock = new object();
    private static T _instance;
    //是否程序退出中
    private static bool applicationIsQuitting = false;

    public static T Instance {
        get {
            // These statics are separate for each closed type, so each T has its own instance,
            // lock and quitting flag.
            if (applicationIsQuitting)
                return null;
            else return _instance;
        }
    }

    private static GameObject managerRoot = null;

    private static GameObject ManagerRoot //manager根节点，所有单例的根节点
    {
        get {
            if (managerRoot == null) {
                managerRoot = GameObject.Find("Manager");
                if (managerRoot == null)
                    managerRoot = new GameObject("Manager");
                DontDestroyOnLoad(managerRoot);
            }
            return managerRoot;
        }
    }

    //先注册,使用次函数先定义静态instance路径再掉Instance属性
    public static void RegistSingleton() {
        lock (_lock) {
            if (_instance == null) {
                GameObject gameObj = new GameObject();
                gameObj.transform.parent = ManagerRoot.transform;
                _instance = gameObj.AddComponent<T>();
                gameObj.name = "(singleton) " + typeof(T).ToString();
            }
        }
    }
    public void OnDestroy() {
        applicationIsQuitting = true;
    }
}
