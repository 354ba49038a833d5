/*
 * Tracks whether a LevelModel-tagged collider is inside this trigger; box_2 reads hasCabin before
 * taking the point. Any LevelModel leaving clears the flag.
 */
using UnityEngine;

public  class cabinPoint : MonoBehaviour {
    public    bool hasCabin;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "LevelModel")
        {
            return;
        }
        hasCabin = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "LevelModel")
        {
            return;
        }
        hasCabin = false;
    }



}
