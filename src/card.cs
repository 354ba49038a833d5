/*
 * Shows the card of the current customer.
 */
using System.Collections.Generic;
using UnityEngine;

public class card : MonoBehaviour
{
    public Transform tf;
    public List<Texture> peopleCard = new List<Texture>();
    level02_main_people people;

    private void Awake() 
    {
        people = tf.GetComponent<level02_main_people>();
    }
    public void SetImage() 
    {
        print("更换角色");
        // Scans children GameDiff+3 down to 3 and takes the first active one. Child 3+i is spawned
        // person i, so its picture is peopleCard[index[i]].
        for (int i = Singleton<GameManager>.Instance.GameDiff; i >= 0; i--)
        {
            if (tf.GetChild(i+3).gameObject.activeInHierarchy)
            {
                GetComponent<MeshRenderer>().material.SetTexture("_MainTex", peopleCard[people.index[i]]);
                print("更换结束");
                break;
            }
        }
         
	}
}
