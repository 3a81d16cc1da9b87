/*
 * Fixed on-screen stick: the base's screen position is read once at start, and each press or drag
 * turns the pointer's offset from it into an input vector no longer than 1 and moves the handle to
 * match.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class FixedJoystick : Joystick
{
    Vector2 joystickPosition = Vector2.zero;
    private Camera cam = new Camera();

    void Start()
    {
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;
        // The radius is half the background width, and offsets inside it are scaled rather than
        // normalized: with width 200, a 50 px drag right gives (0.5, 0) and a 300 px drag gives
        // (1, 0).
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);

        ClampJoystick();

        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;

        handle.anchoredPosition = Vector2.zero;
    }
}
