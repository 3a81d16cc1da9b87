using UnityEngine;

/// <summary>
/// The AI of an enemy ship: flies its waypoints in a loop and keeps a target, the nearest other
/// active ship, for its guns.
/// </summary>
public class enemy : MonoBehaviour
{
    public Transform target;
    public Transform[] waypoints;
    public int CurrentWayPointID;
    public float movementSpeed;

    void Start()
    {
        target = SetTarget();
    }

    void Update()
    {
        if (gamemanager.end == false)
        {
            Vector3 waypoint = waypoints[CurrentWayPointID].position;
            float distance = Vector3.Distance(transform.position, waypoint);
            // on reaching a waypoint it heads for the next one, and after the last back to the first
            if (distance < 0.1f)
            {
                CurrentWayPointID = (CurrentWayPointID + 1) % waypoints.Length;
            }
            else
            {
                // the same constant-speed step as movement.cs
                transform.position = Vector3.Lerp(transform.position, waypoint, Time.deltaTime * movementSpeed / distance);
            }
            if (target == null || !target.gameObject.activeSelf)
            {
                target = SetTarget();
            }
        }
    }

    /// <summary>
    /// Returns the Transform of the nearest other active ship, or null when there is none.
    /// </summary>
    public Transform SetTarget()
    {
        Transform nearest = null;
        float minDist = Mathf.Infinity;
        foreach (string tag in new string[] { "Player", "enemy" })
        {
            foreach (GameObject ship in GameObject.FindGameObjectsWithTag(tag))
            {
                float dist = Vector3.Distance(ship.transform.position, transform.position);
                if (ship != gameObject && dist < minDist)
                {
                    nearest = ship.transform;
                    minDist = dist;
                }
            }
        }
        return nearest;
    }
}
