/*
 * Counts correct plug placements reported by sockets and declares success when all are in.
 */
using UnityEngine;

public class socketManager : MonoBehaviour
{
    public static socketManager instance;
    public int index;
    public int needCount;
    private void Awake ()
    {
        if(instance==null)
        {
            instance = this;
        }
        else
        {
            // A second instance removes only this component, not its object.
            Destroy(this);
        }
        index = 0;
    }

    private void Start()
    {
        // Difficulties 0, 1 and 2 need 2, 4 and 6 placements, one per plug spawned.
        needCount =(Singleton<GameManager>.Instance.GameDiff+1)*2;
    }

    public void AddIndex()
    {
        index++;
        if(index==needCount)
        {
            Singleton<GameManager>.Instance.success = true;
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        }
    }

    public void ReduceIndex()
    {
        if(index>=1)
        {
            index--;
        }
    }
}
