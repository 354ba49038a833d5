/*
 * Buys one house slot on a tap. It plays the queren clip and refuses with a message when the
 * slot's price from the grandparent BuyList exceeds the stored "money" value. Otherwise it hides
 * the slot's first two children and bounces the third up to full size. It then marks houseIndex[a]
 * true, saves that array under "House", deducts the price through DateManager, refreshes the money
 * text and sends a "buyhouse" SDK event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Buy : MonoBehaviour {
    public int a;
    private House_Panel house_Panel;
    private BuyList buyList;

    private void Awake() {
        // The BuyList is two levels up: this object is one child of a slot, and the slot is a
        // child of the list.
        buyList = transform.parent.parent.GetComponent<BuyList>();

    }

    private void Start() {
        if (Singleton<UIManager>.Instance.Check(UIType.House_Panel)) {
            house_Panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<House_Panel>();
        }
    }

    public void TouchThis() {

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        // Start finds the panel only when the House panel is already open, so the lookup is
        // repeated here before the panel is used.
        if (house_Panel == null) {
            house_Panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<House_Panel>();
        }
        if (buyList.Price[a] > PlayerPrefs.GetInt("money")) {
            //金币不够执行的代码
            house_Panel.CraetImage("金币不足");
            return;
        }
        if (!PlayerPrefs.HasKey("onlineMoney")) {
            PlayerPrefs.SetInt("onlineMoney", 0);
        }
        transform.parent.GetChild(1).gameObject.SetActive(false);
        transform.parent.GetChild(0).gameObject.SetActive(false);

        transform.parent.GetChild(2).DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutBounce);


        Singleton<DateManager>.Instance.houseIndex[a] = true;
        PlayerPrefsX.SetBoolArray("House", Singleton<DateManager>.Instance.houseIndex);
        Singleton<DateManager>.Instance.ChangeMoneyAmont(-buyList.Price[a]);
        house_Panel.money.text = Singleton<DateManager>.Instance.money_amount.ToString();
        PlatformHelper.GetSdk().SendEvent("buyhouse", "", "");
    }


}
