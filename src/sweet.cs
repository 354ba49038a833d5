/*
 * Food that follows the cursor projected onto the height-1 plane, keeping the offset between the
 * grab point and the item. While not held, the item rests at waitPosition[1] unless it is riding a
 * dragged plate.
 */
using UnityEngine;
public class sweet : food  {
    public void Update()
    {

        if (isClock)
        {

            transform.position = GetPoint() + offset;
        }
        else
        {
            // The offset is refreshed every frame until the drag begins, so the item does not jump
            // to the cursor when picked up.
            offset = transform.position - GetPoint();
            if (transform.parent.name =="plate"&&_plate.isClock)
            {
                return;
            }
            transform.position = waitPosition[1];
        }



    }



  public override Vector3 GetPoint()
    {
        float dis = (Camera.main.transform.position - transform.position).magnitude;
        Vector3 screenpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dis);
        Vector3 rayPoint = Camera.main.ScreenToWorldPoint(screenpoint);
        Vector3 direction = Camera.main.transform.forward;
        // Moves along the camera's forward axis to height 1. For example, rayPoint.y 3 and
        // direction.y -0.5 give offset 4, and y ends at 1.
        float offset = (1f - rayPoint.y) / direction.y;
        rayPoint = rayPoint + direction * offset;

        return rayPoint;

    }
}
