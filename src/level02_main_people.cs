/*
 * Runs the second level's queue. Awake spawns GameDiff + 1 distinct random people and places them
 * one after another. Init sends the next one forward with a fresh People_Base. ToWardAfter opens
 * the Level02 panel, the 3D canvas and the ground panel while the person is not yet served.
 * SelectAfter then plays the success or handle animation. card reads the public index list to find
 * each person's picture.
 */
using System.Collections.Generic;
using UnityEngine;

public class level02_main_people : MonoBehaviour
{
    /// <summary>
    /// Spawned ids in spawn order: entry i belongs to child 3+i.
    /// </summary>
    public List<int> index = new List<int>();
    int peopleId;
    /// <summary>
    /// Added to GameDiff to choose the next child. Each Init lowers it by one after use.
    /// </summary>
    private int peopleIndex = 3;
    Animator anim;
    GameObject clone;
    People_Base people_Base;
    Level02_Panel panel;
    GameObject worldcanvas;
    private void Awake()
    {
        worldcanvas = GameObject.FindGameObjectWithTag("3Dcanvas").gameObject;
        for (int i = 0; i < Singleton<GameManager>.Instance.GameDiff + 1 ; i++)
        {
            while (true)
            {
                peopleId = UnityEngine.Random.Range(0, 8);
                if 
                (index.Contains(peopleId))
                    continue;              //有了 再来
                else
                    break;                  //没有
                            //张得不一样
            }
            index.Add(peopleId);
            Singleton<PeopleManager>.Instance.CreatPeople(transform, peopleId);
        }

        for (int i = 0; i < Singleton<GameManager>.Instance.GameDiff +1; i++)
        {
            // Each later person stands 0.3 units further along +z.
            transform.GetChild(3+i).position += new Vector3(0, 0, 0.3f * i);
        }
        Init();
    }
    public void Init()
    {
        print("动一个人");
        // Post-decrement: with GameDiff 1 the first call takes child 4, the next child 3.
        clone = transform.GetChild(Singleton<GameManager>.Instance.GameDiff + peopleIndex--).gameObject;
        people_Base = clone.AddComponent<People_Base>();
        anim = clone.GetComponent<Animator>();

        Singleton<GameManager>.Instance.success = false;

        people_Base.MoveToNextTarget(0);
    }
    public void ToWardAfter()
    {
        if (!Singleton<GameManager>.Instance.success)
        {
            // Reuses an existing Level02 panel and creates one only if none is found.
            UIClass panelBase = Singleton<UIManager>.Instance.GetPanelByType(UIType.Level02_Panel);
            if (panelBase==null) 
            {
                panelBase = Singleton<UIManager>.Instance.CreateUI(UIType.Level02_Panel);
            }
            panel = panelBase.uiBase.GetComponent<Level02_Panel>();
            panel.StartActive();
            worldcanvas.transform.GetChild(0).gameObject.SetActive(true);
            Singleton<UIManager>.Instance.CreateUI(UIType.GroundPanel);        //创建底部
        }
    }
    /// <summary>
    /// This index parameter hides the field of the same name.
    /// </summary>
    public void SelectAfter(int index, bool select)
    {
        if (select)
        {
            if (index == 0)
            {
                // Option 0 sends the person to People_Base index 1, any other option to 2.
                people_Base.index = 1;
            }
            else
            {
                people_Base.index = 2;
            }
            anim.SetTrigger("success");
            Singleton<GameManager>.Instance.success = true;
        }
        else
        {
            anim.SetTrigger("handle");
        }
    }

}
