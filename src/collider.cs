/*
 * Handles the player's run through one obstacle. The enum value set on each object decides what a
 * Player-tagged collider entering it does. A circle swaps its first child for its second and
 * grants a pass. A plane stops the player and opens the fail panel. A terminal grants a pass and
 * plays particles after one second.
 */
using UnityEngine;
using System.Collections;
public class collider :  MonoBehaviour   {

    public enum collider_thing
    {
        circle,
        plane,
        terminal,
        wall
    }

    public collider_thing thing;

  private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (thing == collider_thing.circle)
            {
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
                // through is read when the player reaches a wall, so passing a circle lets the
                // player through the next wall.
                other.GetComponent<player>().through = true;
                
            }
            else if (thing==collider_thing.plane)
            {
                other.GetComponent<player>().speed = 0;
                Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
            }
            else if (thing==collider_thing.terminal)
            {
                Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
                other.GetComponent<player>().through = true;
                StartCoroutine(WaitPS());
                
            }
            else if (thing==collider_thing.wall)
            {
                // Without a pass, the wall stops the player and shows failure. With one, the pass
                // is used up, so each circle or terminal covers one wall.
                if (!other.GetComponent<player>().through)
                {
                    other.GetComponent<player>().speed = 0;
                    Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
                }
                else
                {
                    other.GetComponent<player>().through = false;
                }

            }
            
        }

    }
    IEnumerator WaitPS()
    {
        yield return new WaitForSeconds(1);
        GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
    }
}
