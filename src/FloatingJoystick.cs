/*
 * Floating stick: the background stays hidden until a press, then appears centered on the touch
 * point, and drags measure input from that point.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class FloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;

    void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);

        ClampJoystick();

        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);

        // Both the background and the stored center take the press position, so a drag starts from
        // zero offset; the press alone sets no input.
        background.position = eventData.position;

        handle.anchoredPosition = Vector2.zero;

        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // The handle is not reset on release but recentred on the next press.
        background.gameObject.SetActive(false);

        inputVector = Vector2.zero;
    }
}
