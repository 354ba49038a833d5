/*
 * Spawns GameDiff + 1 distinct random people under this object, staggers them in depth, then sends
 * them one at a time through the ticket exchange. Init picks the next person, adds People_Base and
 * starts it moving. GetTicket and ToWardAfter branch on GameManager's shared success flag, which
 * Init clears for each new person.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level_01_mainPeople : MonoBehaviour
{
    int peopleId;
    public int item;
    /// <summary>
    /// Added to GameDiff to choose the next child. It starts at 2 because Awake treats children
    /// from index 2 on as the spawned people.
    /// </summary>
    private int peopleIndex = 2;     //从第二个开始
    List<int> index = new List<int>();
    Animator anim;
    GameObject clone;
    People_Base people_Base;
    public GameObject dialog_panel;
    public GameObject computer_panel;

   private void Awake()
    {
        for (int i = 0; i < Singleton<GameManager>.Instance.GameDiff + 1; i++)
        {
            // Redraws until the id is not yet in index. The int overload of Random.Range excludes
            // 8, so ids run 0–7.
            while (true)
            {
                peopleId = UnityEngine.Random.Range(0, 8);
                if (index.Contains(peopleId))
                    continue;              //有了 再来
                else
                    break;                  //没有张得不一样
            }
            index.Add(peopleId);
           Singleton<PeopleManager>.Instance.CreatPeople(transform, peopleId);
        }

        for (int i = 0; i < Singleton<GameManager>.Instance.GameDiff + 1; i++)
        {
            // With GameDiff 2, children 2, 3 and 4 move by 0, -0.2 and -0.4 on z.
            transform.GetChild(2 + i).position += new Vector3(0, 0, -(0.2f * i));
        }
        Init();
    }
    public void Init()
    {
        // People are served from the last spawned child backwards: with GameDiff 1 the first call
        // takes child 3, the next child 2.
        item = Singleton<GameManager>.Instance.GameDiff+peopleIndex ;
        clone = transform.GetChild(item).gameObject;

        peopleIndex--;
        people_Base = clone.AddComponent<People_Base>();
        anim = clone.GetComponent<Animator>();

        Singleton<GameManager>.Instance.success = false;

        people_Base.MoveToNextTarget(0);
    }
    public void GetTicket()  //拿回票
    {
        if (Singleton<GameManager>.Instance.success)
        {
            people_Base.index = 1;
            anim.SetTrigger("success");
        }
        else
        {
            dialog_panel.SetActive(true);
            anim.SetTrigger("handle");
        }
    }
    public void ToWardAfter()
    {
        if (Singleton<GameManager>.Instance.success == false)
        {
            computer_panel.SetActive(true);
            dialog_panel.SetActive(true);
        }
        else
        {
            computer_panel.transform.GetChild(7).gameObject.SetActive(false);
            computer_panel.SetActive(false);
            dialog_panel.SetActive(false);
        }
    }
}
