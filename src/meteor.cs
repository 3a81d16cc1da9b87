/*
 * Makes a destructible asteroid: lasers entering its trigger lower its health and shrink its
 * health bar, and any ship root that enters is remembered so Update can push it back out to the
 * asteroid's radius. Update also tints the bar and, once health reaches zero, spawns an explosion
 * and four diamonds from a pool, hides the asteroid and reports the kill. Start must run first,
 * since it sets health, radius and the leaderboard reference. The tutorial scene uses the
 * TutorialManager pool and skips the meteor count; other scenes use gamemanager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class meteor : MonoBehaviour
{
    public float health;

    public float currenthealth;

    public Image healthbar;

    public Color[] colors;

    Color lerpedColor;

    public int Counter = 0;

    public ParticleSystem rockspill;

    public GameObject[] diamonds;

    private Vector3 position;

    private float randomnumber;

    public Vector3 random;

    private LeaderBoard LB;

    Vector3 playerEnter;

    float _distance;

    float radius;

    public GameObject Enemy;

    public GameObject explosion;

    public bool tutorial;

    public void Start()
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

        // Health is fixed at 30 here whatever the inspector holds, and current health starts full
        // so the bar's fill ratio begins at 1.
        health = 30;
        currenthealth = health;
        // Changed this to the extents because half the size of the sphere lol
        radius = transform.Find("Sphere").GetComponent<Renderer>().bounds.extents.magnitude;

        // GameObject.Find returns null when no object has this name, and GetComponent would then
        // throw.
        LB = GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>();
    }

    public void Update()
    {
        //Pushing the ships back when they are in metoers
        if (Enemy != null && Vector3.Distance(Enemy.transform.position, transform.position) < radius)
        {
            // Moves the ship's root to exactly radius from the centre along the line between them;
            // with radius 2, a ship at (1,0,0) and the asteroid at the origin, it lands at
            // (2,0,0).
            Vector3 Newposition = Enemy.transform.root.position;
            Enemy.transform.root.position = (Newposition - transform.position).normalized * radius + transform.position;
        }

        //Switches the color of the healthbar based on the health
        if (Counter < colors.Length - 1)
        {
            // Fill 1 gives colors[Counter] and fill 0 gives colors[Counter + 1], so with full
            // health the bar shows the first colour. Fewer than two colours skips the tint.
            lerpedColor = Color.Lerp(colors[Counter + 1], colors[Counter], healthbar.fillAmount);
            healthbar.color = lerpedColor;
        }

        //When the meteor runs out of health it will play partilse and explode
        if (currenthealth <= 0)
        {
            // The flag set in Start picks which manager's pool supplies the effects.
            if (!tutorial)
            {
               
                gamemanager.instance.SpawnFromPool("meteorexplode", gameObject.transform.position, Quaternion.identity);

                for (int i = 0; i < 4; i++)
                {
                    // The Vector2 from insideUnitCircle converts to a Vector3 with z 0, so
                    // diamonds scatter within one unit in the XY plane.
                    random = Random.insideUnitCircle;

                    position = gameObject.transform.position + random;

                    gamemanager.instance.SpawnFromPool("diamonds", position, Quaternion.identity);
                }
    
            }
            else
            {
           
                TutorialManager.instance.SpawnFromPool("meteorexplode", gameObject.transform.position, Quaternion.identity);
                //Spawing 4 diamonds when destorying a meteor 
                for (int i = 0; i < 4; i++)
                {
                    random = Random.insideUnitCircle;

                    position = gameObject.transform.position + random;                   

                    TutorialManager.instance.SpawnFromPool("diamonds", position, Quaternion.identity);
                }

            }
            // A deactivated object gets no Update calls, so the death block is not run again on
            // the following frames.
            gameObject.SetActive(false);

            LB.OnMeteorDestroy();

            if (!tutorial)
            { 
                GameObject.Find("maincanvas").GetComponent<gamemanager>().meteorcount--;
            }

            // Clearing the ship stops Update from pushing it.
            Enemy = null;
        }


    }

    public void hitrock(GameObject rockhit)
    {
    }

    private void OnTriggerEnter(Collider collider)
    {
        //If laser hits it will destory it and remove health
        if (collider.gameObject.tag == "laser")
        {
            if (SceneManager.GetActiveScene().name != "Tutorial")
            {
                gamemanager.instance.SpawnFromPool("meteorhit", collider.transform.position, Quaternion.identity);
            }
            else
            {
                TutorialManager.instance.SpawnFromPool("meteorhit", collider.transform.position, Quaternion.identity);
            }
            
            
            // Hides the laser's whole root object, so one laser deals damage once.
            collider.transform.root.gameObject.SetActive(false);

            currenthealth = currenthealth - collider.gameObject.GetComponent<laser>().damage;

            // With 30 health, a 10-damage laser leaves 20, giving a fill of 20/30, about 0.67.
            healthbar.fillAmount = currenthealth / health;
        }

        // Each new ship overwrites the previous one, so only the most recent ship to enter is
        // pushed.
        if (collider.transform.root.gameObject.tag == "enemy" || collider.transform.root.gameObject.tag == "Player")
        {
            Enemy = collider.transform.root.gameObject;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.transform.root.gameObject.tag == "Player")
        {
        }
    }
}
