/*
 * Title screen: the start button reveals a spinning loading image and asks GameManager to load the
 * game scene, and the airport button loads the house screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level00_LoadPanel : UIBase
{
    public GameObject loadImage;

    private Image image;

    private GameObject startGame;
    private GameObject airport;
    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        // Child 3 is the start button, child 5 the airport button.
        startGame = transform.GetChild(3).gameObject;
        airport = transform.GetChild(5).gameObject;
        UIEventListener.Get(startGame, true).onClick = OnClickStart;
        UIEventListener.Get(airport, true).onClick = ClickAirport;
    }
    private void Start()
    {
        image = loadImage.GetComponent<Image>();
    }
    void Update()
    {
        // Turns 5 degrees about z every frame, whether or not the Image is enabled.
        loadImage.transform.Rotate(new Vector3(0, 0, 5), Space.Self);
    }
    public void OnClickStart(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        image.enabled = true;
        GameManager.Instance.LoadScene();
        PlatformHelper.GetSdk().SendEvent("loadsuccess", "", "");
    }
    public void ClickAirport(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        GameManager.Instance.LoadHouse();
    }
   
}
