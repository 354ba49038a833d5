/*
 * A plate with two food slots that can be dragged sideways once both are filled. isPut and count
 * record each slot. Filling both sets isFull and restarts an endless yoyo scale pulse between 1
 * and 1.1. Removing pauses the pulse and scales back to 1. When not both held and full, Update
 * pins the plate to its start position.
 */
using UnityEngine;
using DG.Tweening;
using DG;
public class plate : MonoBehaviour {


   public bool[] isPut = new bool[2];
   public int[] count = new int[2];
    public bool isClock;
    public bool isFull;
    private Tweener tweener;
    private Vector3 _plate_position;
    public void Awake()
    {
        _plate_position = transform.position;
       tweener= transform.DOScale(new Vector3(1.1f,1.1f,1.1f),0.5f).SetLoops(-1, LoopType.Yoyo);
        // The tween is built once and paused, so Add and Remove only restart or pause it.
        tweener.Pause();
    }

    public void Add(int index,int _count)
    {
     
        isPut[index] = true;
        count[index] = _count;
        if (isPut[0]&&isPut[1])
        {
            isFull = true;
            tweener.Restart(true);
        }

    }

    public void Remove(int index)
    {
   
        isPut[index] = false;
        // -1 marks an emptied slot so it cannot match a sibling index, which is zero or more.
        count[index] = -1;
        tweener.Pause();
        isFull = false;
        transform.DOScale(new Vector3(1, 1, 1), 0.5f);

    }

    private void Update()
    {
        if (isClock&&isFull)
        {

            float dis = Vector3.Dot(transform.position - Camera.main.transform.position, Camera.main.transform.forward);
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dis));
            // Only x follows the cursor; y and z stay at the starting values.
            transform.position =new Vector3(transform.position.x,_plate_position.y ,_plate_position.z);

        }
        else
        {
            transform.position = _plate_position;
        }
    }


    private void OnMouseDrag()
    {
        if (isClock)
            return;

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);

        isClock = true;
    }

    private void OnMouseUp()
    {

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        isClock = false;
    }
}
