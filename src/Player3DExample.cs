/*
 * Moves on the ground plane from the stick (vertical maps to Z) and faces the move direction;
 * skipping a zero direction keeps the last facing and avoids LookRotation on a zero vector.
 */
using UnityEngine;

public class Player3DExample : MonoBehaviour
{
    public Joystick joystick;

    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;

        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(direction);
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
