/*
 * A seat trigger that tracks occupancy and tells pointManager when its matching person sits in it.
 */
using UnityEngine;

public class seat : MonoBehaviour {
    public int index;
    public bool hasPeople;
    private  bool rightSeat;
    private void OnTriggerStay(Collider other)
    {
        // The component is fetched before the tag test but used only for Player-tagged colliders.
        level08_people _people = other.GetComponent<level08_people>();
        if (other.tag=="Player")
        {
            hasPeople = true;
            // Only a released person whose target b equals this seat's index counts, and rightSeat
            // keeps it from counting twice while they stay.
            if (_people.b==index&&!rightSeat&&!_people.isClock)
            {
                rightSeat = true;
                pointManager.instance.AddIndex();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        
        if (other.tag == "Player")
        {
            hasPeople = false;
            // Leaving undoes the count only if this seat had counted the person.
            if (rightSeat)
            {
                rightSeat = false;
                pointManager.instance.Remove();
            }
        }
    }
}
