/*
 * Base for draggable food that can be dropped into one of a plate's two slots. Start records a
 * home position, the plate tagged LevelModel, its sibling index and its parent. Triggers choose a
 * rest point in a free slot, and release either registers the item on the plate and reparents it,
 * or takes it back off. Subclasses move the item in Update using waitPosition and GetPoint.
 */
using UnityEngine;
public class food : MonoBehaviour  {
    public plate _plate;
    public Vector3[] waitPosition;
    public Vector3 offset;
    public bool isClock;
    public bool isCollide;
    public bool isPut;
    public int index;
    public int childIndex;
    private Transform parent;


    public  void Start()
    {
        // [0] is the home position and [1] is where the item rests when released; both start at
        // home.
        waitPosition = new Vector3[2];
        waitPosition[0] = transform.position;
        waitPosition[1] = transform.position;
        _plate = GameObject.FindGameObjectWithTag("LevelModel").GetComponent<plate>();
        childIndex =transform.GetSiblingIndex();
        parent = transform.parent;
    }

    public void OnMouseDrag()
    {
        if (isClock)
            return;
        gameObject.layer =LayerMask.NameToLayer( "MoveModel");

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);

        isClock = true;
    }

    public  void OnMouseUp()
    {
        gameObject.layer = LayerMask.NameToLayer("Default");
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        isClock = false;
        if (isCollide&&!isPut)
        {
            // childIndex is passed as the slot's count, so the plate records which sibling the
            // food was, and get_food compares these numbers.
            _plate.Add(index, childIndex);
            transform.SetParent(_plate.gameObject.transform);
            isPut = true;
        }else if (!isCollide&&isPut)
        {
            transform.SetParent(parent);
            // Restoring the sibling index keeps childIndex true to the item's position for a later
            // Add.
            transform.SetSiblingIndex(childIndex);
            _plate.Remove(index);
            isPut = false;
        }
       
    }


    public void OnTriggerEnter(Collider other)
    {
        // Only items still under their own parent react, so an item already on the plate does not
        // pick a new slot.
        if (other.tag != "LevelModel" || transform.parent != parent)
            return;
        print("碰到盘子");
        isCollide = true;
        if (!other.GetComponent<plate>().isPut[0])
        {
            waitPosition[1] = other.transform.GetChild(0).transform.position;
            index = 0;
            return;
        }
        if (!other.GetComponent<plate>().isPut[1])
        {
            waitPosition[1] = other.transform.GetChild(1).transform.position;
            index = 1;
            return;
        }
        // With both slots taken, the item falls back to home and counts as not touching the plate.
        waitPosition[1] =waitPosition[0];
        isCollide = false;

    }


    public void OnTriggerExit(Collider other)
    {
        // Only a dragged item can leave the plate, and one that is on it not while the plate
        // itself is being dragged.
        if (other.tag != "LevelModel"|| !isClock)
            return;
        // An item that was never put, or one on the plate while the plate is not being dragged,
        // loses its slot and returns home on release.
        if (!isPut || transform.parent!=parent&&!_plate.isClock) {
            isCollide = false;
            waitPosition[1] = waitPosition[0];
        }

    }

   


   /// <summary>
   /// The base returns the origin; sweet overrides this with a cursor projection.
   /// </summary>
   public virtual Vector3 GetPoint()
    {
        return Vector3.zero;
    }

}
