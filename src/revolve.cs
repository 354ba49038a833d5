/*
 * Spins an object each frame according to its kind: trail at 100 and star at 40 degrees per second
 * about world up, helicopter at 400 and light at 30 about world forward.
 */
using UnityEngine;

public class revolve : MonoBehaviour
{
    public enum Thing
    {
        trail,helicopter,star,light
    }
    public Thing thing;


    private void Update()
    {
        if (thing==Thing.trail)
        {
            transform.Rotate(Vector3.up, 100 * Time.deltaTime, Space.World);
        }
        if (thing == Thing.helicopter)
        {
            transform.Rotate(Vector3.forward, 400 * Time.deltaTime, Space.World);
        }
        if (thing == Thing.light)
        {
            transform.Rotate(Vector3.forward, 30 * Time.deltaTime, Space.World);
        }
        if (thing == Thing.star)
        {
            transform.Rotate(Vector3.up, 40 * Time.deltaTime, Space.World);
            // Growth is per frame, not per second: 60 frames scale by about 1.003^60, or 1.2.
            transform.localScale *=1.003f;
        }



    }
}
