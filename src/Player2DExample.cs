/*
 * Moves the object in world X/Y from the stick's horizontal and vertical values at moveSpeed units
 * per second.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
    public Joystick joystick;

    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;

        if (direction != Vector3.zero)
        {
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
