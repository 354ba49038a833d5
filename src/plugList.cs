/*
 * Spawns the plugs for the current difficulty, parents them here, and sets their colour and rope
 * end. Difficulty 0 puts two plugs of the board's single colour on the first sockets that are not
 * targets. Difficulties 1 and 2 put four or six plugs, two per colour, on random distinct sockets
 * of the nine-socket board, after waiting for that board to choose its colours. SetRopeAngle runs
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class plugList : MonoBehaviour {

    public int diff;
    private List<int> plugPosition = new List<int>();

    public GameObject ObiRope;
    private void Awake ()
    {
    }

    void Start()
    {
        diff = Singleton<GameManager>.Instance.GameDiff;
        switch(diff)
        {
            case 0:
                ZeroDiff();
                break;
            case 1:
                OneDiff();
                break;
            case 2:
                TwoDiff();
                break;
        }
    }

    /// <summary>
    /// With targets at 1 and 2, the skip loop places the plugs at sockets 0 and 3.
    /// </summary>
    public void ZeroDiff()
    {
        print("0级难度");
        socket4 manager = GameObject.FindGameObjectWithTag("LevelModel").GetComponent<socket4>();
        int socketIndex = 0;
        for (int i = 0; i < 2; i++)
        {
            GameObject clone = Instantiate(Resources.Load<GameObject>("plug"));
            clone.transform.SetParent(transform);
            // On an active object, Awake runs inside AddComponent, so the plug's renderer is
            // cached before ChangeColor uses it.
            clone.AddComponent<plug>();
            clone.GetComponent<plug>().ChangeColor(manager.colorIndex, ObiRope);
            
            while(socketIndex == manager.pointIndex1 || socketIndex ==manager.pointIndex2)
            {
                socketIndex++;
            }
            clone.transform.position = manager.transform.GetChild(socketIndex).position + new Vector3(0.06f, 0, 0);
            socketIndex++;
        }
        SetRopeAngle();
    }

    public void OneDiff()
    {
        print("1级难度");
        StartCoroutine (WaitOne());
    }

    public void TwoDiff()
    {
        print ("2级难度");

        StartCoroutine (WaitTwo ());
    }

    IEnumerator WaitOne()
    {

        // socket9 picks its colours in Start, which need not run before this one, so the loop
        // below yields frames until the list is filled.
        socket9 manager = GameObject.FindGameObjectWithTag("LevelModel").GetComponent<socket9>();
        
        for (int i = 0; i < 4; i++)
        {
            int socketIndex;
            GameObject clone = Instantiate(Resources.Load<GameObject>("plug"));
            clone.transform.SetParent(transform);
            clone.AddComponent<plug>();
            while (manager.colorIndex.Count == 0)
            {
                if (manager.colorIndex.Count != 0)
                {
                    break;
                }

                yield return null;
                
            }
            // i / 2 pairs plugs by colour: plugs 0 and 1 get the first colour, plugs 2 and 3 the
            // second.
            clone.GetComponent<plug>().ChangeColor(manager.colorIndex[i / 2], ObiRope);
            

            do
            {
                // Random.Range with ints excludes 9, so sockets run from 0 to 8; the loop rerolls
                // until an unused one comes up.
                socketIndex = Random.Range(0, 9);
            } while (plugPosition.Contains(socketIndex));
            plugPosition.Add(socketIndex);

            clone.transform.position = manager.transform.GetChild(socketIndex).position + new Vector3(0.06f, 0, 0);
        }
        SetRopeAngle();
    }

    IEnumerator WaitTwo()
    {
        socket9 manager = GameObject.FindGameObjectWithTag("LevelModel").GetComponent<socket9>();
        
        for (int i = 0; i < 6; i++)
        {
            int socketIndex;
            GameObject clone = Instantiate(Resources.Load<GameObject>("plug"));
            clone.transform.SetParent(transform);
            clone.AddComponent<plug>();
            while (manager.colorIndex.Count == 0)
            {
                if (manager.colorIndex.Count != 0)
                {
                    break;
                }

                yield return null;

            }
            // Plugs 4 and 5 take the third colour.
            clone.GetComponent<plug>().ChangeColor(manager.colorIndex[i / 2], ObiRope);


            do
            {
                socketIndex = Random.Range(0, 9);
            } while (plugPosition.Contains(socketIndex));
            plugPosition.Add(socketIndex);

            clone.transform.position = manager.transform.GetChild(socketIndex).position + new Vector3(0.06f, 0, 0);
        }
        SetRopeAngle();
    }

    public void SetRopeAngle()
    {
        // Even child indices are the first plug of each colour pair; the first child of each is
        // turned 180 degrees about y.
        for (int i = 0; i < transform.childCount; i += 2)
        {
            transform.GetChild(i).GetChild(0).localEulerAngles = new Vector3(0, 180, 0);
        }
    }
}
