// Stand-in for the engine's UI packages (UnityEngine.UI, TMPro, UnityEngine.EventSystems): widgets
// that hold their values, and the pointer events through which the host's touches arrive.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }

    public class Button : MonoBehaviour { }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value { get; set; }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
