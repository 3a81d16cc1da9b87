using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// script keeps track of all diamonds, meteors and player game objects and updates them wether they
/// get destroyed. checks if the player is with us are against us and based on this the script 
/// different things get despawned
/// </summary>

public class LeaderBoard : MonoBehaviour
{

    public static GameObject[] enemies = null; 
    public static GameObject[] meteors = null;
    public static GameObject[] diamonds = null;
    public GameObject spell;
    public Cooldown cooldown;
    bool PlayerDead = false;
    public TextMeshProUGUI respawntext;
    public float countdown;
    void Start()
    {
        countdown = 5f;
        // Counts every round started, including ones not finished; the number is sent with the
        // end-of-game analytics.
        PlayerPrefs.SetInt("games_played", PlayerPrefs.GetInt("games_played") + 1);
        enemies = GameObject.FindGameObjectsWithTag("enemy");
        int counter = 1;
        foreach (GameObject ship in enemies)
        {
            // Enemy numbers start at 1 in the order FindGameObjectsWithTag returns them.
            ship.GetComponent<Ship>().shipNumber = counter;
            
            counter++;
        }
        meteors = GameObject.FindGameObjectsWithTag("meteor");
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerDead)
        {
            respawntext.gameObject.SetActive(true);
            if(countdown > 0)
            {
                countdown -= Time.deltaTime;
            }
            //countdown to respawn the player
            respawntext.text = "Respawning in " + countdown.ToString("0");
        }
    }
    /// <summary>
    /// the OnDeathOfEnemy function removes the killed ship from the players, respawns the
    /// "killed" ship because of the respawn coroutine and lets the enemies choose new targets.
    /// </summary>
    /// <param name="obj"></param>
    public void OnDeathOfEnemy(GameObject obj)
    {
        Ship ship = obj.GetComponent<Ship>();
        obj.GetComponent<shooting>().shoot = true;
        
        // The ship is removed from the players list but stays in gamemanager's score dictionary,
        // so it keeps its board place.
        gamemanager.players.Remove(obj);
        //plays the respawn animation, respawns enemy after 5 seconds of being despawned.
        StartCoroutine(Respawn(obj));
        ship.currenthealth = ship.health;
        //set the target of enemy ships that are not the killed ship to allow for reaction
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject enemy in enemies)
        {
           // Every enemy re-picks a target because the killed ship may have been its current one.
           enemy.GetComponent<enemy>().target = enemy.GetComponent<enemy>().SetTarget();
        }
        enemies = GameObject.FindGameObjectsWithTag("enemy");

    }
    /// <summary>
    /// awaits the despawning timer, deactivates the object, resets the enemy waypoint.
    /// it chooses a random position on the map  every time it spawns
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public IEnumerator Respawn(GameObject obj)
    {
        if (obj.tag == "enemy")
        {
            obj.GetComponent<enemy>().CurrentWayPointID = 0;
        }
        if (obj.tag == "Player")
        {
            PlayerDead = true;
        }
        obj.GetComponent<Ship>().shield = false;
        // Deactivating stops the ship's own scripts while it waits; this coroutine keeps running
        // because it belongs to the board.
        obj.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(5f);
        // Respawns at a random point inside the arena circle.
        obj.transform.position = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
        obj.gameObject.SetActive(true);
        if (obj.tag == "Player")
        {
            PlayerDead = false;
            respawntext.gameObject.SetActive(false);
            countdown = 5f;
        }
    }
    /// <summary>
    /// when a metoer gets destroyed it finds all diamonds. it gets called everytime a meteor spawns so it can keep track of all meteors and diamonds
    /// </summary>
    public void OnMeteorDestroy()
    {
        diamonds = GameObject.FindGameObjectsWithTag("diamond");
        meteors = GameObject.FindGameObjectsWithTag("meteor");
    }
    /// <summary>
    /// it gets called when a collectible is picked up so it can update all diamonds
    /// </summary>
    public void OnDiamondDestroy()
    {
        diamonds = GameObject.FindGameObjectsWithTag("diamond");
    }


}
