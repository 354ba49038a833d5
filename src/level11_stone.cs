/*
 * Drops the stone at a random x–z spot at height -1.5 on Start.
 */
using UnityEngine;

public class level11_stone : MonoBehaviour 
{
    void Start () 
    {
        transform.position = new Vector3 (Random.Range (-3.1f, 6.1f), -1.5f, Random.Range (3.5f, 13.1f));
    }
}
