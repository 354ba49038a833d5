/*
 * Picks a random ticket request each time the dialog is enabled and shows it;
 * Level01_computer_Panel reads a and b to check the player's choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level01_dialog_Panel : MonoBehaviour
{
    /// <summary>
    /// Ticket count, 1 to 5, since the int Random.Range excludes its maximum.
    /// </summary>
    public int a;
    /// <summary>
    /// Place number, 0 to 5, compared with Level01_select_place.index - 1.
    /// </summary>
    public int b;

    void Awake()
    {
        Init();
    }
    private void Init()
    {

    }
    private void OnEnable()
    {
        OpenDialog();
    }
    public void OpenDialog() {
        string destination="北京";
        a = Random.Range(1, 6);
        b = Random.Range(0, 6);
        switch (b)
        {
            case 0:
                destination = "北京";
                break;
            case 1:
                destination = "上海";
                break;
            case 2:
                destination = "桂林";
                break;
            case 3:
                destination = "湖南";
                break;
            case 4:
                destination = "海南";
                break;
            case 5:
                destination = "重庆";
                break;
        }
        // Child 2 shows the count and child 3 the place name.
        transform.GetChild(2).GetComponent<Text>().text = a.ToString();
        transform.GetChild(3).GetComponent<Text>().text = destination;
    }

}
