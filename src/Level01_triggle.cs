/*
 * When an object tagged "ticket" enters this trigger and the level is not yet won, it hides the
 * ticket, sets the GameManager success flag and calls GetTicket on _people01. Later tickets are
 * ignored.
 */
using UnityEngine;

public class Level01_triggle : MonoBehaviour
{
    public Transform _people01;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ticket")
        {
            TriggleSuccess(other);
        }
    }
    public void TriggleSuccess(Collider other)
    {
        if (Singleton<GameManager>.Instance.success)
        {
            return;
        }
        other.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.success = true;
        _people01.GetComponent<Level_01_mainPeople>().GetTicket();
    }
}
