/*
 * Sets up the nine-socket board: each child gets a socket in Awake, and Start colours sockets for
 * the current difficulty. Difficulty 1 draws two distinct colours and four distinct sockets;
 * difficulty 2 draws three colours and six sockets. Any other value leaves all sockets grey.
 * plugList reads colorIndex, which stays empty until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class socket9 : MonoBehaviour
{
    public  List<int> colorIndex = new List<int>();
    public  List<int> colorPosition = new List<int>();
    private int diff;

    private void Awake ()
    {
        diff = Singleton<GameManager>.Instance.GameDiff;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild (i).gameObject.AddComponent<socket>();
        }
    }
    private void Start()
    {
        if(diff==1)//1级难度
        {

            for (int i = 0; i < 2; i++)
            {
                int newNum;
                do
                {
                    newNum = Random.Range(1, 4);
                } while (colorIndex.Contains(newNum));
                colorIndex.Add(newNum);
            }

            for (int i = 0; i < 4; i++)
            {
                int newNum;
                do
                {
                    newNum = Random.Range(0, 9);
                } while (colorPosition.Contains(newNum));
                colorPosition.Add(newNum);
            }


            // colorIndex[i / 2] pairs sockets: positions 0 and 1 take the first colour, positions
            // 2 and 3 the second.
            for (int i = 0; i < 4; i++)
            {
                transform.GetChild(colorPosition[i]).GetComponent<socket>().ChangeColor(colorIndex[i/2]);
            }
        }
        else if(diff==2)//2
        {
            // Three distinct draws from 1 to 3 always use all three colours; only their order is
            // random.
            for (int i = 0; i < 3; i++)
            {
                int newNum;
                do
                {
                    newNum = Random.Range(1, 4);
                } while (colorIndex.Contains(newNum));
                colorIndex.Add(newNum);
            }
            for (int i = 0; i < 6; i++)
            {
                int newNum;
                do
                {
                    newNum = Random.Range(0, 9);
                } while (colorPosition.Contains(newNum));
                colorPosition.Add(newNum);
            }

            for (int i = 0; i < 6; i++)
            {
                transform.GetChild(colorPosition[i]).GetComponent<socket>().ChangeColor(colorIndex[i / 2]);
            }
        }
           
    }
}
