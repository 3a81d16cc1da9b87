/*
 * Missile that, once given a target, turns toward it on the Z axis and closes in on it at about
 * movementSpeed units per second; while it has no target it asks its owner's gunTarget each frame.
 */
using UnityEngine;

public class HomingProjectile : MonoBehaviour
{
	public Transform target;
    public shooting ParentShooting;
	public bool targetSet = false;
	public float movementSpeed = 7.0f;
	public float rotationSpeed = 10.0f;

	void Update()
	{
        if (target != null)
        {
            if (targetSet==true)
            {
                Vector2 direction = new Vector2(target.position.x, target.position.y) - new Vector2(transform.position.x, transform.position.y);
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * rotationSpeed);
                // Dividing by the distance makes the lerp step roughly movementSpeed × deltaTime:
                // at distance 14, speed 7 and 0.02 s, t = 0.01 and it moves 0.14 units; a t above
                // 1 lands it on the target.
                transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * movementSpeed / Vector3.Distance(transform.position, target.position));
           
            }

        }
        else
        {
           target = ParentShooting.gunTarget();
        }
   
	}
}
