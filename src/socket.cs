/*
 * A board socket that knows its colour and whether a matching plug rests in it. While a Player
 * collider stays inside, the socket is marked occupied. Once a plug of the same colour has been
 * released there, the socket reports one correct placement to socketManager; leaving undoes both.
 */
using UnityEngine;

public class socket : MonoBehaviour
{
    public int index;
    public bool isOccupy;
    public bool isRight;
    public colorSocket _color;
    private MeshRenderer _mesh;
    public enum colorSocket
    {
        grey,
        yellow,
        red,
        blue
    }
    private void Awake ()
    {
        _mesh = GetComponent<MeshRenderer> ();
        // index matches the socket's position among its siblings, which is how the boards address
        // sockets.
        index = transform.GetSiblingIndex();
    }

    //1,黄色，2红色，3蓝色
    public void ChangeColor(int key)
    {
        switch(key)
        {
            case 1:
                _color = colorSocket.yellow;
                break;
            case 2:
                _color = colorSocket.red;
                break;
            case 3:
                _color = colorSocket.blue;
                break;
        }
        switch (_color)
        {
            case colorSocket.grey:
                break;
            case colorSocket.yellow:
                _mesh.material = Resources.Load<Material>("material/yellow");
                break;
            case colorSocket.red:
                _mesh.material = Resources.Load<Material>("material/red");
                break;
            case colorSocket.blue:
                _mesh.material = Resources.Load<Material>("material/blue");
                break;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            isOccupy = true;
            plug p =other.GetComponent<plug>();
            // isRight keeps this callback, which repeats every physics step, from counting the
            // same plug twice.
            if (_color == p._color&&!isRight)
            {
                // A plug still being dragged does not count.
                if (p.isClock == false)
                {
                    isRight = true;
                    socketManager.instance.AddIndex();
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isOccupy = false;
            // Only a counted placement is taken back.
            if (isRight)
            {
                isRight = false;
                socketManager.instance.ReduceIndex();
            }
        }
    }
}
