/*
 * Steers the object with a joystick while the game has not ended, turning it toward the stick's
 * direction and moving it toward the point one stick vector away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class movement : MonoBehaviour
{

    public float movementSpeed;
    public float rotationSpeed;

    public Joystick joystick;

    private void Update()
    {
        if(joystick.Direction != Vector2.zero  && gamemanager.end == false)
        {
            Vector2 direction = joystick.Direction;

            Vector3 controll = transform.position + new Vector3(direction.x, direction.y, 0);

            Vector2 Vt = new Vector2(controll.x, controll.y) - new Vector2(transform.position.x, transform.position.y);
            // A stick pushed straight up, (0,1), gives 90 degrees.
            float angle = Mathf.Atan2(Vt.y, Vt.x) * Mathf.Rad2Deg;


            transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.AngleAxis(angle,Vector3.forward),Time.deltaTime * rotationSpeed);

            // Dividing speed by distance keeps each step near movementSpeed times deltaTime: at
            // distance 0.5, speed 5 and deltaTime 0.02, t is 0.2, giving a 0.1 step.
            transform.position = Vector3.Lerp(transform.position, new Vector3(controll.x, controll.y, 0), Time.deltaTime * (movementSpeed / Vector3.Distance(transform.position, new Vector3(controll.x, controll.y, 0))));
        }

    }

}
