using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer listener for UI objects. Get finds or adds it; a tapped button (isScale true) shrinks a
/// little while pressed and springs back on release.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    public bool isScale;
    private Vector3 normalScale;

    public static UIEventListener Get(GameObject go, bool isScale = false)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        listener.isScale = isScale;
        return listener;
    }

    private void Awake()
    {
        normalScale = transform.localScale;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isScale)
        {
            transform.DOScale(normalScale * 0.9f, 0.1f);
        }
        if (onDown != null) onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isScale)
        {
            transform.DOScale(normalScale, 0.1f);
        }
        if (onUp != null) onUp(gameObject);
    }
}
