/*
 * Holds each ship's stats, score and fuel, and reacts to trigger contacts from lasers and pickups.
 * Start checks the active scene to decide whether kill texts, boosts and counts go to
 * TutorialManager or to gamemanager, through their static fields and instance. It also finds the
 * LeaderBoard by name, so that object must exist before a ship starts. For the player, Awake takes
 * the colour from the object named Color, and Start replaces health, damage and fire rate by the
 * class and level saved in PlayerPrefs. A laser from another owner hides the laser's root and
 * lowers health unless shielded. At zero or below it calls Die, which credits the killer and hands
 * the ship to the LeaderBoard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the root of every ship, the player's (tag Player) and the enemies'. Holds the ship's
/// stats and score, takes laser hits and pickups, and reports deaths to the LeaderBoard.
/// </summary>
public class Ship : MonoBehaviour
{
    // the arena is a circle of this radius around this point
    public static float radius = 20f;
    public static Vector3 centerPosition = Vector3.zero;
    public int shipNumber;
    public float health;
    public float currenthealth;
    public bool shield;
    public int points;
    public Color color;
    public float fuel;
    public int shiplevel;
    public string shipclass;
    public int kills;
    public int deaths;
    public bool boosted;
    public ParticleSystem thrustboosted;
    public ParticleSystem thrust1;
    public bool DoubleDamage;
    public float damage;
    public float firerate;
    /// <summary>
    /// The fuel level at Start, which fuel pickups restore.
    /// </summary>
    private float fullfuel;
    private bool tutorial;
    private LeaderBoard LB;

    // the player's ship wears the colour equipped in the menu's colour shop
    void Awake()
    {
        if (gameObject.tag == "Player")
        {
            color = GameObject.Find("Color").GetComponent<color>().PlayerColor;
        }
    }

    void Start()
    {
        tutorial = SceneManager.GetActiveScene().name == "Tutorial";
        LB = GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>();
        // the player flies the class and level bought in the shop, with the shop's stats
        if (gameObject.tag == "Player")
        {
            shipclass = PlayerPrefs.GetString("shipclass");
            if (shipclass == string.Empty)
            {
                shipclass = "basicship";
            }
            // GetInt gives 0 when nothing is saved, so a new player flies level 0.
            shiplevel = PlayerPrefs.GetInt(shipclass);
            if (shipclass == "basicship")
            {
                health = 100 + shiplevel;
                // This is integer division before conversion. Level 7 gives damage 2 + 7/4 = 3 and
                // fire rate 2 + 7/10 = 2.
                damage = 2 + shiplevel / 4;
                firerate = 2 + shiplevel / 10;
            }
            if (shipclass == "tankship")
            {
                health = 200 + shiplevel;
                damage = 2 + shiplevel / 5;
                firerate = 1 + shiplevel / 10;
            }
            if (shipclass == "fastship")
            {
                health = 80 + shiplevel;
                damage = 1 + shiplevel / 5;
                firerate = 4 + shiplevel / 10;
            }
        }
        // This runs after the class stats, so every ship starts at full health and full fuel.
        currenthealth = health;
        fullfuel = fuel;
    }

    void Update()
    {
        // the round ends when the player's fuel runs out
        if (!tutorial && gameObject.tag == "Player")
        {
            // Fuel counts seconds, one unit per second of play.
            fuel -= Time.deltaTime;
            if (fuel <= 0)
            {
                // Sets the static end flag that enemy.Update checks before moving.
                gamemanager.end = true;
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        GameObject other = collider.gameObject;
        // Own lasers are skipped by comparing object names, so two ships sharing a name would not
        // hit each other.
        if (other.tag == "laser" && other.GetComponent<laser>().LaserOwner != gameObject.name)
        {
            laser laser = other.GetComponent<laser>();
            // The root is hidden, not the collider's own object. For a rocket's warhead, that is
            // the whole rocket.
            collider.transform.root.gameObject.SetActive(false);
            if (!shield)
            {
                currenthealth -= laser.damage;
                // The test is inclusive. An enemy with 10 health taking 2 per hit dies on the
                // fifth hit.
                if (currenthealth <= 0)
                {
                    Die(laser.LaserOwner);
                }
            }
        }
        if (other.tag == "diamond")
        {
            points++;
            if (!tutorial)
            {
                // Outside the tutorial, the score is stored under the ship's name.
                gamemanager.playersdictionary[gameObject.name] = points;
            }
            if (gameObject.tag == "Player" && tutorial)
            {
                TutorialManager.diamondscollected++;
            }
            else if (gameObject.tag == "Player")
            {
                gamemanager.diamondscollected++;
            }
            other.SetActive(false);
            LB.OnDiamondDestroy();
        }
        if (other.tag == "damageboost")
        {
            if (tutorial)
            {
                TutorialManager.instance.damageBoostStart(gameObject);
            }
            else
            {
                gamemanager.instance.damageBoostStart(gameObject);
            }
            other.SetActive(false);
            // Damage boosts also notify the LeaderBoard through OnDiamondDestroy.
            LB.OnDiamondDestroy();
        }
        if (other.tag == "fuel")
        {
            fuel = fullfuel;
            other.SetActive(false);
        }
    }

    // counts the death and the killer's kill, shows the kill text and lets the board respawn the ship
    private void Die(string killer)
    {
        deaths++;
        // The killer is looked up by name. When no object has that name, the death still counts
        // but no kill is credited.
        GameObject killership = GameObject.Find(killer);
        if (killership != null)
        {
            killership.GetComponent<Ship>().kills++;
        }
        if (tutorial)
        {
            TutorialManager.killtext = killer + " killed " + gameObject.name;
            // The first kill uses the first kill text, later ones the second, chosen by the
            // manager's Tused flag.
            if (!TutorialManager.Tused) TutorialManager.instance.firstkillstart(); else TutorialManager.instance.secondkillstart();
        }
        else
        {
            gamemanager.killtext = killer + " killed " + gameObject.name;
            if (!gamemanager.Tused) gamemanager.instance.firstkillstart(); else gamemanager.instance.secondkillstart();
        }
        LB.OnDeathOfEnemy(gameObject);
    }

    public void HealthBoost()
    {
        // Restores full health. The maximum stays unchanged.
        currenthealth = health;
    }

    public void SpeedBoost()
    {
        boosted = true;
        thrustboosted.gameObject.SetActive(true);
        thrust1.gameObject.SetActive(false);
        if (tutorial)
        {
            TutorialManager.instance.speedbostvoid(gameObject);
        }
        else
        {
            gamemanager.instance.speedbostvoid(gameObject);
        }
    }
}
