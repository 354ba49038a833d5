/*
 * Sets up the four-socket board in Awake. Every child gets a socket, one colour from 1 to 3 is
 * drawn, and two distinct sockets among 0 to 3 take it.
 */
using UnityEngine;

public class socket4 : MonoBehaviour
{
    public int colorIndex;
    public int pointIndex1;
    public int pointIndex2;

    private socket _socket;
    private void Awake ()
    {
        //设置颜色
        colorIndex = Random.Range(1, 4);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.AddComponent<socket>();
        }
        
        //两个点位
        pointIndex1 = Random.Range(0, 4);
        // Rerolls until the second socket differs from the first.
        do
        {
            pointIndex2 = Random.Range(0, 4);
        } while (pointIndex2 == pointIndex1);
        transform.GetChild(pointIndex1).GetComponent<socket>().ChangeColor(colorIndex);
        transform.GetChild(pointIndex2).GetComponent<socket>().ChangeColor(colorIndex);
    }
}
