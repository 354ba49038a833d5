// Stand-in for Unity's UI: Canvas, Graphic, Image, Text, Slider, RectTransformUtility and the event
// system's pointer interfaces. Nothing is drawn; the host sends the pointer events (Host.Click).
namespace UnityEngine
{
    public class Canvas : Behaviour, IRectComponent
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        // Without a camera the screen point lies on the canvas plane itself (an overlay canvas).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0);
            if (cam == null) return true;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.forward;
            float denom = Vector3.Dot(normal, ray.direction);
            if (System.Math.Abs(denom) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
            worldPoint = ray.GetPoint(t);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world;
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour, IRectComponent
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : Behaviour, IRectComponent
    {
        public float minValue = 0, maxValue = 1;
        float current;
        /// <summary>
        /// Setting value clamps it to the range as Unity's Slider does, but no onValueChanged event
        /// fires, and a later change to minValue or maxValue does not re-clamp the stored value,
        /// unlike Unity.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera enterEventCamera;
    }

    public class EventSystem : Behaviour
    {
        // The scene's enabled event system, if it holds one.
        public static EventSystem current
        {
            get
            {
                foreach (Component c in Host.LiveComponents())
                    if (c is EventSystem e && e.enabled && e.gameObject.activeInHierarchy) return e;
                return null;
            }
        }
        // The host says whether the pointer is over UI.
        public bool IsPointerOverGameObject(int pointerId) { return Host.PointerOverUI; }
    }
}
