/*
 * Opens the socket level: spawns the board that matches the difficulty at child 1, then runs a
 * short intro that slides both cameras, opens the door and reveals layer 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class level12_start : MonoBehaviour
{
    private Vector3 creatPoint;

    private Transform door;
    public Camera doorCamera;
    private void Awake ()
    {
        door = transform.GetChild (0);
        StartCoroutine (WaitStart ());

        creatPoint = transform.GetChild (1).position;
       
        // Difficulty 0 gets the four-socket board, 1 and 2 get the nine-socket one; any other
        // value spawns nothing.
        switch(Singleton<GameManager>.Instance.GameDiff)
        {
            case 0:
                Instantiate(Resources.Load<GameObject>("socket4"),creatPoint, Quaternion.identity);
                break;
            case 1:
                Instantiate (Resources.Load<GameObject> ("socket9"), creatPoint, Quaternion.identity);
                break;
            case 2:
                Instantiate (Resources.Load<GameObject> ("socket9"), creatPoint, Quaternion.identity);
                break;
    }
    }

    IEnumerator WaitStart ()
    {
        yield return new WaitForSeconds (0.5f);
        Camera.main.transform.DOMove (Camera.main.transform.position + new Vector3 (-0.2f, 0, 0), 1.25f);
        // The target uses the main camera's position from the same frame, so both cameras head for
        // the same point.
        doorCamera.transform.DOMove ( Camera.main.transform.position + new Vector3 (-0.2f, 0, 0), 1.25f);
        yield return new WaitForSeconds (0.5f);
        door.DOMove (door.position + new Vector3 (0, 0, -1), 2f);
        yield return new WaitForSeconds (0.15f);
        Camera.main.cullingMask |= 1 << 10;
    }
}
