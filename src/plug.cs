/*
 * A draggable coloured plug for the socket boards. Dragging sets isClock and the plug follows the
 * pointer. Releasing returns it to curPosition, which each free ticket socket it enters updates,
 * so a drop over a free socket snaps the plug into it. ChangeColor sets the colour and material
 * and pulls one rope end onto the plug.
 */
using UnityEngine;

public class plug : MonoBehaviour
{

    public socket.colorSocket _color;
    private MeshRenderer _mesh;

    public  bool isClock;

    private Transform tf;

    public Vector3 curPosition;
    private void Awake ()
    {
        _mesh = GetComponent<MeshRenderer> ();
    }

    void Update()
    {
        if (isClock)
        {

            // Depth along the camera's forward axis, so the plug follows the pointer without
            // changing its distance from the camera.
            float d = Vector3.Dot (transform.position - Camera.main.transform.position,
                Camera.main.transform.forward);
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, d));
        }
    }
    //1,黄色，2红色，3蓝色
    public void ChangeColor(int key,GameObject rope)
    {
        switch (key)
        {
            case 1:
                _color = socket.colorSocket.yellow;
                break;
            case 2:
                _color = socket.colorSocket.red;
                break;
            case 3:
                _color = socket.colorSocket.blue;
                break;
    }
        // A key outside 1 to 3 keeps the old colour, and grey changes nothing.
        switch(_color)
        {
            case socket.colorSocket.grey:
                break;
            case socket.colorSocket.yellow:
                _mesh.material = Resources.Load<Material>("material/plug_yellow");
                // Rope children 2, 1 and 0 hold the yellow, red and blue ends; grandchild 1 is the
                // end taken.
                tf = rope.transform.GetChild(2).GetChild(1);
                tf.SetParent (transform);
                // Counted after the end has moved out. If the group started with three children,
                // the first plug of a colour leaves two and takes the first offset, and the second
                // plug leaves one and takes the other.
                if (rope.transform.GetChild (2).childCount == 2)
                {
                    tf.localPosition = new Vector3 (-0.0177f, 0.005f, 0);
                }
                else
                {
                    tf.localPosition = new Vector3 (-0.031f, 0.0015f, 0);
                }
                break;
            case socket.colorSocket.red:
                _mesh.material = Resources.Load<Material>("material/plug_red");
                tf = rope.transform.GetChild (1).GetChild (1);
                tf.SetParent (transform);
                if (rope.transform.GetChild (1).childCount == 2)
                {
                    tf.localPosition = new Vector3 (-0.025f, 0.0115f, 0);
                }
                else
                {
                    tf.localPosition = new Vector3 (-0.0435f, 0.001f, 0);
                }
                break;
            case socket.colorSocket.blue:
                _mesh.material = Resources.Load<Material>("material/plug_blue");
                tf = rope.transform.GetChild (0).GetChild (1);
                tf.SetParent (transform);
                if (rope.transform.GetChild (0).childCount == 2)
                {
                    tf.localPosition = new Vector3 (-0.0191f, 0.0124f, 0.0003f);
                }
                else
                {
                    tf.localPosition = new Vector3 (-0.0592f, 0.0014f, 0);
                }
                break;

        }
    }
    private void OnMouseDrag()
    {
        if (isClock) return;
        isClock = true;
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
    }

    private void OnMouseUp()
    {
        // A release without a drag leaves the plug where it is.
        if (isClock == false)
            return;
        isClock = false;
        transform.position = curPosition;
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
    }

    private void OnTriggerEnter(Collider other)
    {
        socket s = other.GetComponent<socket>();
        // The tag test runs first, so s is only read on ticket-tagged colliders; an occupied
        // socket does not become the drop spot.
        if (other.tag == "ticket"&&!s.isOccupy)
        {
            curPosition = other.transform.position + new Vector3(0.06f,0,0);
        }
    }
}
