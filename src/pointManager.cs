/*
 * Counts correctly seated people for the seating level. The first instance is kept as the static
 * instance, and later ones remove this component. When the count reaches GameDiff+3, the number
 * level08_start spawns, success is set and particles play.
 */
using UnityEngine;

public class pointManager : MonoBehaviour {

    public static pointManager instance;

    public int index;


    private void Awake()
    {
        if (instance==null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
        index = 0;
    }

    public void AddIndex()
    {
        index++;
        // The test is equality, so it fires once on reaching the total, not on each later add.
        if (index==Singleton<GameManager>.Instance.GameDiff+3)
        {
            Singleton<GameManager>.Instance.success = true;
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        }
    }

    public void Remove()
    {
        // The count never goes below zero.
        if (index>=1)
        {
            index--;
        }
    }

}
