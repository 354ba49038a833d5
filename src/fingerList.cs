/*
 * Steps through hint children: CloseThis hides the one at index, and ShowNext advances index and
 * shows the next.
 */
using UnityEngine;

public class fingerList : MonoBehaviour
{
    public int index;

    public void CloseThis()
    {
        transform.GetChild (index).gameObject.SetActive (false);
    }

    public void ShowNext()
    {
        transform.GetChild (++index).gameObject.SetActive (true);
    }
}
