using UnityEngine;

public class RotateAround : MonoBehaviour // used to make the asteroids rotate
{
    /// <summary>
    /// Turns clockwise 100 degrees a second, only while called every frame.
    /// </summary>
    public void rotate()
    {
        transform.Rotate(0, 0, -100 * Time.deltaTime);
    }
}
