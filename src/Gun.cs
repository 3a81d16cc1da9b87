using UnityEngine;

/// <summary>
/// this class rotates the gun towards a target. the player will target the closest active enemy or meteor.
/// the enemies rotate towards the target chosen by their enemy script.
/// </summary>
public class Gun : MonoBehaviour
{

    public float rotationSpeed;
    public Transform target;
    GameObject player;
    public bool isPlayer;
    public Transform enemy;
    public GameObject closestMeteor;
    public GameObject closestEnemy;
    public bool meteorTarget;
    public bool selected;
    GameObject selectedobject;
    void Start()
    {
        selected = false;
        player = GameObject.FindGameObjectWithTag("Player");
        rotationSpeed = 10f;
        if (player != null)
        {
            if (transform.root.gameObject == player)
            {
                isPlayer = true;
            }
            else
            {
                isPlayer = false;
            }

        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!gamemanager.end)
        {
            if (isPlayer)
            { // the player gets the closest target, enemies use the target of their enemy script
                target = SetTarget();
            }
            else if (transform.root.gameObject.GetComponent<enemy>().target != null)
            {
                enemy = transform.root.gameObject.GetComponent<enemy>().target;
                target = enemy;
            }
            if (target != null)
            {
                // rotate the gun
                Vector2 direction = new Vector2(target.transform.position.x, target.transform.position.y) -
                new Vector2(transform.position.x, transform.position.y);

                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * rotationSpeed);
            }
            
        }
    }
/// <summary>
/// target definition for the player ship i.e.: meteors and nearest enemies, choses the closest one of the above mentioned targets
/// and returns its transform.
/// </summary>
/// <returns></returns>
    public Transform SetTarget()
	{
        GameObject nearestTarget = null;
        Transform trans = null;
        GameObject[] meteors = GameObject.FindGameObjectsWithTag("meteor");

        closestMeteor = GetClosestTarget(meteors);
        closestEnemy = GetClosestTarget(LeaderBoard.enemies);

        GameObject[] closestTargets = new GameObject[] { closestEnemy, closestMeteor };

        // No target while neither an enemy nor a meteor is active.
        nearestTarget = GetClosestTarget(closestTargets);
        if (nearestTarget != null)
        {
            trans = nearestTarget.GetComponent<Transform>();
        }

        return trans;
    }
	/// <summary>
	/// gets the closest target from all available targets.
	/// </summary>
	/// <param name="objs"></param>
	/// <returns></returns>
    public GameObject GetClosestTarget(GameObject[] objs)
	{
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;
        foreach (GameObject o in objs)
        {
            if (o != null && o.activeSelf == true)
            {
                float dist = Vector3.Distance(o.transform.position, currentPos);
                // Skips objects sharing this gun's name so a ship never targets itself.
                if (dist < minDist && o.name != gameObject.name)
                {
                    tMin = o.GetComponent<Transform>();
                    minDist = dist;
                }
            }
            
        }
        if (tMin != null)
        {
            return tMin.gameObject;
        }
        else
        {
            return null;
        }

    }


}
