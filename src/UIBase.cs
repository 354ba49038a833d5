/*
 * Gives UI panels shared open and close behaviour. On enable, a panel either scales its animRoot
 * from zero past 1.1 back to 1 with foreMask shown, or finishes opening at once. Closing mirrors
 * this and tells UIManager to drop the panel from its stack. DestroyThis then removes the panel by
 * destroying it, deactivating it or moving it 3000 units aside, according to closeType. ReActive
 * brings back Hide and MoveOut panels on top.
 */
using System;
using DG.Tweening;
using UnityEngine;
//界面关闭方式
public enum CloseType {
    Destroy,
    Hide,
    MoveOut,
}
public class UIBase : MonoBehaviour {
    //mask
    public GameObject foreMask;
    public GameObject animRoot;

    /// <summary>
    /// closeType decides both how DestroyThis removes the panel and whether ReActive can restore
    /// it.
    /// </summary>
    public CloseType closeType;
    public bool isScaleAnim;

    private Action closeAnimHandler;
    private Action openAnimHandler;

    /// <summary>
    /// OnEnable runs on every reactivation, so a Hide panel shown again by ReActive replays its
    /// open animation; ReActive runs it for a MoveOut panel too.
    /// </summary>
    private void OnEnable() {
        if (foreMask) {
            foreMask.SetActive(false);
        }
        if (isScaleAnim && animRoot) {
            OpenWithScaleAnim();
        } else {
            OpenAnimEnd();
        }
    }

    protected virtual void CloseThis(GameObject obj) {
        // The scaled path passes false to RemoveStackPanel and removes the panel itself once the
        // shrink ends; the unscaled path passes true and runs CloseAnimEnd at once.
        if (isScaleAnim && animRoot) {
            CloseWithScaleAnim();
        } else {
            Singleton<UIManager>.Instance.RemoveStackPanel(this, true);
            CloseAnimEnd();
        }
    }

    private void OpenWithScaleAnim() {
        if (foreMask) {
            foreMask.SetActive(true);
        }
        animRoot.transform.localScale = Vector3.zero;
        TweenTools.Instance.AppendTweenSequence(
            animRoot.transform.DOScale(1.1f, 0.2f),
            animRoot.transform.DOScale(1f, 0.15f).OnComplete(() => {
                this.OpenAnimEnd();
            })
            );
    }

    private void CloseWithScaleAnim() {
        if (foreMask) {
            foreMask.SetActive(true);
        }
        // A full scale of (1,1,1) has magnitude about 1.73, and a zero scale has 0, so a value
        // under 1 means the open tween had barely started.
        if (animRoot.transform.localScale.magnitude < 1) {//都没有打开过，就直接关闭
            Singleton<UIManager>.Instance.RemoveStackPanel(this, true);
            return;
        } else {
            Singleton<UIManager>.Instance.RemoveStackPanel(this, false);
        }
        TweenTools.Instance.AppendTweenSequence(
            animRoot.transform.DOScale(1.1f, 0.2f),
            animRoot.transform.DOScale(0f, 0.2f).OnComplete(() => {
                this.CloseAnimEnd();
                this.DestroyThis();
            })
            );
    }

    public void DestroyThis() {
        switch (closeType) {
            case CloseType.Destroy:
                UnityEngine.Object.Destroy(this.gameObject);
                break;
            case CloseType.Hide:
                this.gameObject.SetActive(false);
                break;
            case CloseType.MoveOut:
                this.transform.localPosition = new Vector3(3000, 0, 0);
                break;
        }
    }

    public bool ReActive() {
        bool success = false;
        // A Destroy panel matches no case and returns false, so the caller must build a new one.
        switch (closeType) {
            case CloseType.Hide:
                this.gameObject.SetActive(true);
                success = true;
                break;
            case CloseType.MoveOut:
                this.transform.localPosition = Vector3.zero;
                OnEnable();
                success = true;
                break;
        }
        if (success) {
            // Being the last sibling draws the panel above the others under the same parent.
            this.transform.SetAsLastSibling();
        }

        return success;
    }

    protected virtual void OpenAnimEnd() {
        if (foreMask) {
            foreMask.SetActive(false);
        }
        if (null != openAnimHandler) {
            openAnimHandler();
        }
    }

    protected virtual void CloseAnimEnd() {
        if (foreMask) {
            foreMask.SetActive(false);
        }
        if (null != closeAnimHandler) {
            closeAnimHandler();
        }
    }
}
