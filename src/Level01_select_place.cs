/*
 * Place-selection buttons for the ticket machine: each passes its own child index, which is stored
 * in the static index that Level01_computer_Panel checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level01_select_place : MonoBehaviour
{
    private Transform yes_image;

    public GameObject buy_ticket;
    public GameObject finger2;

    public static int index;
    private void Awake()
    {
        yes_image = transform.GetChild(0).transform;
    }
    public void Select_Place(int _index) {
       
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        index = _index;
        // The first pick reveals the tick, finger2 and the buy button; later picks only move the
        // tick onto the chosen child.
        if (!yes_image.gameObject.activeInHierarchy)
        {
            yes_image.gameObject.SetActive(true);
            finger2.gameObject.SetActive(true);
            buy_ticket.SetActive(true);
        }
            yes_image.position = transform.GetChild(_index).transform.position;
    }
}
