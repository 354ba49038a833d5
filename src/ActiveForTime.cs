/*
 * Turns on the assigned object a set number of seconds after this component wakes.
 */
using UnityEngine;

public class ActiveForTime : MonoBehaviour
{
    public float time;
    public GameObject activeObj;

    private void Awake()
    {
        Invoke("Active", time);
    }

    private void Active()
    {
        activeObj.SetActive(true);
    }
}
