/*
 * A food item that follows the cursor at its current camera depth while held and otherwise rests
 * at waitPosition[1].
 */
using UnityEngine;
public class drink : food  
{
    private Vector3 _ticket_position;

    public void Update()
    {

        if (isClock)
        {
            float dis = Vector3.Dot(transform.position - Camera.main.transform.position, Camera.main.transform.forward);
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dis));

        }
        else {

            // While under an object named plate that is being dragged, the position is left alone
            // so the item travels with the plate.
            if (transform.parent.name=="plate"&&_plate.isClock)
            {
                return;
            }
            transform.position = waitPosition[1];
        }



    }





}
