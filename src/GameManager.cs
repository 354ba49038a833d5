/*
 * Loads the level table from JSON and picks the scene to load from the saved level number:
 * table-driven below level 30, random after that. The chosen difficulty is left in GameDiff for
 * other code to read. Scenes load asynchronously, with activation held until loading is nearly
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LevelData
{
    public int key;
    public int level;
    public int diff;
}

public class GameManager : Singleton<GameManager>
{

    public bool success = false;

    public int GameDiff;

    //存储Excel表里的Leveldata数据1-30关卡
    public List<LevelData> curLevelData;


    private void Awake()
        {
        //加载表格数据
        string str = JsonTools.LoadJson("LevelData");
        //把json数组定义为泛型数组，存在List中 

        curLevelData = JsonTools.ToListObject<LevelData>(str);
        }

    //便于存储时根据值查找下标
    public LevelData GetLevelDataByKey(int _key)
    {
        // Linear search that returns the first row with this key, or null when none matches.
        foreach (LevelData item in curLevelData)
        {
            if (item.key == _key)
            {
                return item;
            }
        }
        return null;
    }

    //根据key值获取level值
    public int GetlLevelByKey(int _key)
    {
        // The key must exist in the table; a missing one makes GetLevelDataByKey return null, and
        // this access throws.
        return GetLevelDataByKey(_key).level;
    }
    //根据key获取diff
    public int GetDiffByKey(int _key)
    {
        return GetLevelDataByKey(_key).diff;
    }

    //根据序号加载关卡
    public int index=1;
    public void LoadScene()
    {
        //默认第一次进入游戏
        success = false;
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level",1);
        }

        index = PlayerPrefs.GetInt("level");
        //数据表里定义关卡的关卡类型和游戏难度
        if (index < 30)
        {
            // Table difficulty is stored one lower: a row with diff 2 gives GameDiff 1.
            GameDiff = GetDiffByKey(index) - 1;
            StartCoroutine(Load(GetlLevelByKey(index)));
        }
        //之后随机生成关卡
        else
        {
            GameDiff = 2;


            // The int overload excludes 13, so the build index is 1 to 12; index 13 is the house
            // scene loaded by LoadHouse.
            StartCoroutine(Load(Random.Range(1, 13)));
        }
    }

    public void LoadHouse()
    {
        StartCoroutine(Load(13));
    }

    public void AddLevel()
    {
        // Builds on the index last read by LoadScene (1 before any call) and saves the result as
        // the next level.
        index++;
        PlayerPrefs.SetInt("level",index);
    }

    IEnumerator Load(int scene_index)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene_index);
        operation.allowSceneActivation = false;
        while (!operation.isDone)
        {
            // Unity holds an async load at 0.9 progress while activation is off; allowing it here
            // lets the scene switch as soon as it is ready.
            if (operation.progress >= 0.9f)
            {
                operation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
