using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the on-screen touch sticks. The UI event system hands it pointer down, drag and up; the
/// subclasses turn them into inputVector, which the players read every frame.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }
    public Vector2 Direction { get { return inputVector; } }

    // how far the handle image travels, as a share of the ring's radius
    protected float handleLimit = 1f;
    protected Vector2 inputVector = Vector2.zero;
    public RectTransform background;
    public RectTransform handle;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    // keeps the input within length 1
    protected void ClampJoystick()
    {
        if (inputVector.magnitude > 1f)
        {
            inputVector = inputVector.normalized;
        }
    }
}
