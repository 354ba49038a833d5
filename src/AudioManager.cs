/*
 * Plays one looping background track and four short effect sounds, each on its own AudioSource
 * added to this object in Awake, so an effect never interrupts the background loop. Effect clips
 * come from Resources and are picked by ClipType.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    AudioSource ground;
    AudioClip groundClip;

    AudioSource au;

    /// <summary>
    /// Holds the effect clips indexed by ClipType value, 0 to 3, in the order they are loaded in
    /// Init.
    /// </summary>
    AudioClip[] clip=new AudioClip[4];

    

    void Awake()
    {
        Init();
    }
    void Init()
    {
        // The background source starts playing at once and repeats for as long as this object
        // lives.
        ground = this.gameObject.AddComponent<AudioSource>();
        groundClip = Resources.Load<AudioClip>("Audio/ground");
        ground.clip = groundClip;
        ground.loop = true;
        ground.Play();

        au = this.gameObject.AddComponent<AudioSource>();
        clip[0] = Resources.Load<AudioClip>("Audio/success");
        clip[1] = Resources.Load<AudioClip>("Audio/fail");
        clip[2] = Resources.Load<AudioClip>("Audio/queren");
        clip[3] = Resources.Load<AudioClip>("Audio/quxiao");
        au.loop = false;
        au.playOnAwake = false;
        

    }



    public enum ClipType
    {
        success=0,
        fail=1,
        queren,
        quxiao,
    }

    public void PlayMusic(ClipType _type)
    {
        switch (_type)
        {
            case ClipType.success:
                au.clip = clip[0];
                break;
            case ClipType.fail:
                au.clip = clip[1];
                break;
            case ClipType.queren:
                au.clip = clip[2];
                break;
            case ClipType.quxiao:
                au.clip = clip[3];
                break;
        }

        // Assigning a new clip and calling Play restarts this one source, so an effect still
        // playing is cut off by the next one.
        au.Play();

    }


}
