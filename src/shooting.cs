using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fires a volley from each active muzzle, waits 1/fireRate real seconds, then sets shoot so Update
/// starts the next volley.
/// </summary>
public class shooting : MonoBehaviour
{
    public Transform ship;

    public GameObject shotPrefab;

    public GameObject[] Guns;
    public bool shoot = false;

    public GameObject rocket;

    public float fireRate;
    public Gun GUN;

    public bool tutorial;

    IEnumerator Start()
    {
        //\/ This if statement is checking the tutorial level is active instead of having multiple scripts for something
        if (SceneManager.GetActiveScene().name != "Tutorial")
        {
            tutorial = false;
        }
        else
        {
            tutorial = true;
        }

        // Real time, so the first volley's one-second delay ignores timeScale.
        yield return new WaitForSecondsRealtime(1);

        shootingV();
    }
    private void Update()
    {
        //Getting the fire rate of the player and updating the ship in gameobject. This is mainly the shooting script so this script is only on the player object.
        fireRate = GameObject.Find(gameObject.name).GetComponent<Ship>().firerate;
        

        if (shoot)
        {
            // Cleared before starting so each flag starts exactly one coroutine.
            shoot = false;
            shootingV(); 
        }
    }

    public void shootingV()
    {

        // If this object is inactive no coroutine starts and the firing loop stops until shootingV
        // is called again.
        if (gameObject.activeSelf)
        {
            shoot = false;
            StartCoroutine(shootingC());
        }
    }

   
    IEnumerator shootingC()
    {
     

        //Going into my gun/weopon array
        foreach (GameObject gun in Guns)
        {
            //Going into the 2 positions on the weopon for left and right gun with the children
            foreach (Transform transform in gun.transform)
            {
                // Checking if those children is activated in the ship engine
                if (transform.gameObject.activeInHierarchy)
                {
                    Ship s = gameObject.GetComponent<Ship>();
                  
                    if (!tutorial)
                    {
                        // DoubleDamage only picks the blue pool. Damage is still the Ship's own
                        // value.
                        if (!s.DoubleDamage)
                        {
                            //Spawning a laser from my pool
                            GameObject newBullet = gamemanager.instance.SpawnFromPool("lasers", transform.position, transform.rotation);
                            //Getting the owner from the laser so its knows who fire it.
                            newBullet.GetComponent<laser>().LaserOwner = gameObject.name;
                            // Damage is copied when fired, so later changes don't reach lasers
                            // already in flight.
                            newBullet.GetComponent<laser>().damage = GameObject.Find(gameObject.name).GetComponent<Ship>().damage;
                        }
                        else if (s.DoubleDamage)
                        {
                            //Spawning a laser from my pool
                            GameObject newBullet = gamemanager.instance.SpawnFromPool("lasersblue", transform.position, transform.rotation);
                            //Getting the owner from the laser so its knows who fire it.
                            newBullet.GetComponent<laser>().LaserOwner = gameObject.name;
                            newBullet.GetComponent<laser>().damage = GameObject.Find(gameObject.name).GetComponent<Ship>().damage;
                        }
                    }

                    else
                    {
                        if (!s.DoubleDamage)
                        {
                            //Spawning a laser from my pool
                            GameObject newBullet = TutorialManager.instance.SpawnFromPool("lasers", transform.position, transform.rotation);
                            //Getting the owner from the laser so its knows who fire it.
                            newBullet.GetComponent<laser>().LaserOwner = gameObject.name;
                            newBullet.GetComponent<laser>().damage = GameObject.Find(gameObject.name).GetComponent<Ship>().damage;
                        }
                        else if (s.DoubleDamage)
                        {
                            //Spawning a laser from my pool
                            GameObject newBullet = TutorialManager.instance.SpawnFromPool("lasersblue", transform.position, transform.rotation);
                            //Getting the owner from the laser so its knows who fire it.
                            newBullet.GetComponent<laser>().LaserOwner = gameObject.name;
                            newBullet.GetComponent<laser>().damage = GameObject.Find(gameObject.name).GetComponent<Ship>().damage;
                        }
                    }
                }
            }
        }  
        // A fireRate of 4 waits 0.25 s. Zero gives an infinite wait, so firing stops.
        yield return new WaitForSecondsRealtime(1/fireRate);
        shoot = true;
    } 
    public void ShootRocket()
    {
        GameObject missile = gamemanager.instance.SpawnFromPool("navigatedrocket", transform.position, transform.rotation);
        HomingProjectile navrocket = missile.GetComponent<HomingProjectile>();
        // The rocket's first child carries its laser, which holds owner, damage and lifetime.
        laser laser = missile.transform.GetChild(0).gameObject.GetComponent<laser>();
        navrocket.ParentShooting = GetComponent<shooting>();
        navrocket.target = gunTarget(); 
        laser.LaserOwner = gameObject.name;
        laser.damage = 100;
        laser.LifeTime = 3;
        // Set last, after the target is assigned.
        navrocket.targetSet = true;
    }

    /// <summary>
    /// Returns the Gun target of the first active gun, or null when none is active.
    /// </summary>
    public Transform gunTarget()
    {
        bool foundtarget = false;
        Transform target = null;

        foreach (GameObject gun in Guns)
        {
            if (gun.activeInHierarchy && !foundtarget) 
            {
                foundtarget = true;
                target = gun.GetComponentInParent<Gun>().target;
            }
        }
        return target;
    }

 
}
