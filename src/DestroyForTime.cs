/*
 * Destroys its own game object a set number of seconds after waking.
 */
using UnityEngine;

public class DestroyForTime : MonoBehaviour
{
    public float destroyTime;

    private void Awake()
    {
        Destroy(gameObject, destroyTime);
    }
}
