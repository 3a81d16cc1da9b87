/*
 * Runs the tutorial scene: it loads saved level, experience and money from PlayerPrefs, fills
 * object pools, and each frame updates the low-fuel warning and an animated experience bar that
 * levels the player up. Once both tutorial meteors are inactive it plays the gate animation and
 * loads the main scene. Other objects reach it through the static instance for pooled spawns, kill
 * text, speed and damage boosts, scene changes and ship upgrades. Many static fields carry shared
 * state between components and across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public Ship PlayerShip;
    public GameObject meteor1;
    public TextMeshProUGUI lowfuel;
    public GameObject meteor2;
    public static int MedKitsCollected = 0;
    public int meteorcount;
    public TextMeshProUGUI firstkilltext;
    public TextMeshProUGUI secondkilltext;
    public static string killtext;
    public static bool Tused;
    public float timer;
    public int minutes;
    public int seconds;
    public TextMeshProUGUI timertext;
    public static bool end;
    public Animator anim;
    public bool once;
    public static string boostgameobjectname;
    public static int playerlevel;
    public static float playerexperience;
    public static float gainedexperience;
    public static int diamondscollected;
    public static float neededexperience;
    public TextMeshProUGUI currentplayerlevel;
    public TextMeshProUGUI nextplayerlevel;
    public int nextplayerlevelint;
    public Slider playerlevelslider;
    public string player;
    public float sliderfiller;
    public static int money;
    public int position;
    public TextMeshProUGUI endtextposition;
    public TextMeshProUGUI meteorscollected;
    public TextMeshProUGUI moneytext;
    public int moneyvisual;
    public ParticleSystem endeffect;
    private LeaderBoard LB;
    public GameObject RotateAroundObject;
    public TextMeshProUGUI textupgradeeffect;
    public bool waitforslider;
    public bool waitforfiller;
    public Color firstcolor;
    public Color secondcolor;
    public Color thirdcolor;

    public float waitingForNextSpawn = 10;
    public float theCountdown = 10;
    private SortedList<string, int> playersdictionary2 = new SortedList<string, int>();
    private float FuelTimer = 15;
    private float FuelTime = 15;

    public int UpgradeCost = 50;

    /// <summary>
    /// One pool definition: prefab copies made in Start, looked up by tag.
    /// </summary>
    [System.Serializable]
    public class pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public static TutorialManager instance;

    public List<pool> pools;
    public Dictionary<string, Queue<GameObject>> pooldictionary;

    /// <summary>
    /// The instance is set in Awake so other objects' Start methods can already use it.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameObject player= GameObject.FindWithTag("Player");
        // The local player object is renamed to the name saved in PlayerPrefs.
        player.name = PlayerPrefs.GetString("playername");
        Debug.Log(PlayerPrefs.GetString("playername"));

    }

    void Start()
    {
        waitforslider = false;
        anim.SetTrigger("start");
        moneyvisual = 0;
        diamondscollected = 0;
        gainedexperience = 0;
        playerlevel = PlayerPrefs.GetInt("playerlevel");
        playerexperience = PlayerPrefs.GetFloat("playerexperience");
        money = PlayerPrefs.GetInt("money");
        nextplayerlevelint = playerlevel + 1;
        currentplayerlevel.text = playerlevel.ToString();
        nextplayerlevel.text = nextplayerlevelint.ToString();
        LB = GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>();
        pooldictionary = new Dictionary<string, Queue<GameObject>>();
        // Experience needed for the next level grows by 10 per level: level 3 needs 80.
        neededexperience = 50 + 10 * playerlevel;
        // The bar starts at the saved fraction, for example 40 of 80 gives 0.5.
        sliderfiller = playerexperience / neededexperience;

        foreach (pool pool in pools)
        {
            Queue<GameObject> objectpool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectpool.Enqueue(obj);
            }

            // Tags must be unique; Dictionary.Add throws on a repeated tag.
            pooldictionary.Add(pool.tag, objectpool);
        }

        // The game loop is set here to 60 frames per second, and the flags below are reset for
        // this scene.
        Application.targetFrameRate = 60;
        timer = 0;
        once = true;
        end = false;
    }

    /// <summary>
    /// Takes the oldest object of the tag's queue, places it and puts it straight back at the end,
    /// so a pool cycles: with size N the (N+1)th spawn moves the first object even if it is still
    /// active. An unknown tag throws KeyNotFoundException and a size-0 pool throws on Dequeue.
    /// </summary>
    public GameObject SpawnFromPool(string tag, Vector3 position , Quaternion rotation)
    {
        GameObject objtospawn = pooldictionary[tag].Dequeue();
        objtospawn.SetActive(true);
        objtospawn.transform.position = position;
        objtospawn.transform.rotation = rotation;

        pooldictionary[tag].Enqueue(objtospawn);

        return objtospawn; 
    }

    /// <summary>
    /// Starts the bar animation half a second after being started.
    /// </summary>
    public IEnumerator wait()
    {
  
        yield return new WaitForSeconds(0.5f);

        waitforslider = true;
       

    }
    void Update()
    {
             // The warning shows only while the player ship is active, fuel is 5 or less and the
             // round has not ended; with the ship inactive it is hidden only when fuel is above 5.
             if (PlayerShip.gameObject.activeSelf)
             {
                if (PlayerShip.fuel <= 5 && end==false)
                {
                    lowfuel.gameObject.SetActive(true);
                }
                else if (PlayerShip.fuel > 5 || end==true)
                {
                    lowfuel.gameObject.SetActive(false);
                }
             }
             else if(PlayerShip.fuel>5)
             {
                lowfuel.gameObject.SetActive(false);
             }
             
            
            // The bar climbs 0.01 per frame toward experience/needed, about 0.6 per second at 60
            // fps, and waitforfiller turns true only when it has caught up.
            if (sliderfiller<playerexperience / neededexperience && waitforslider==true)
            {
                sliderfiller += 0.01f;
                waitforfiller = false;

            }
            else if(sliderfiller >= playerexperience / neededexperience && waitforslider == true)
            {
                waitforfiller = true;
            }
            playerlevelslider.value = sliderfiller;

            // Level-up waits for the bar to finish: with 90 experience at level 3 (needs 80),
            // level becomes 4, 10 experience is carried over and 90 is needed next.
            if (playerexperience>=neededexperience && waitforslider==true && waitforfiller==true)
            {
                playerlevel++;
                PlayerPrefs.SetInt("playerlevel", playerlevel);
                sliderfiller = 0;
                playerlevelslider.value = sliderfiller;
                playerexperience -= neededexperience;
                PlayerPrefs.SetFloat("playerexperience", playerexperience);
                nextplayerlevelint++;
                currentplayerlevel.text = playerlevel.ToString();
                nextplayerlevel.text = nextplayerlevelint.ToString();
                neededexperience = 50 + 10 * playerlevel;

            }
            timer += Time.deltaTime;

            // Once both tutorial meteors are destroyed, the tutorial leads on to the round.
            if (once && !meteor1.activeSelf && !meteor2.activeSelf)
            {
                once = false;
                StartCoroutine(load_scene_tutorial());
            }
     
    }



    /// <summary>
    /// Places 15 meteors, each of two kinds at random (Range(1, 3) yields 1 or 2), in the circle of
    /// Ship.radius around Ship.centerPosition; z is 0.
    /// </summary>
    private void spawnmeteors()
    {
        for (int i = 0; i < 15; i++)
        {
            Vector3 position = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            int whichmeteor = Random.Range(1, 3);
            meteorcount++;

            if (whichmeteor == 1)
            {


                instance.SpawnFromPool("meteor1", position, Quaternion.identity);
            }
            else
            {
                instance.SpawnFromPool("meteor2", position, Quaternion.identity);

            }

        }
    }


    /// <summary>
    /// Wrappers so UI events and other objects can start the coroutines.
    /// </summary>
    public void firstkillstart()
    {
        StartCoroutine(firstkill());
    }
    public void secondkillstart()
    {
        StartCoroutine(secondkill());
    }

    /// <summary>
    /// Shows killtext as it is at the start for 3 seconds; Tused is true for that time.
    /// </summary>
    public IEnumerator firstkill()
    {
        Tused = true;
        firstkilltext.text = killtext;

        yield return new WaitForSeconds(3);
        Tused = false;

        firstkilltext.text = string.Empty;

  
        
    }
    public IEnumerator secondkill()
    {


        secondkilltext.text = killtext;

        yield return new WaitForSeconds(3);
        secondkilltext.text = string.Empty;
        





    }

    public void restart()
    {
        StartCoroutine(RestartC());


    }
    /// <summary>
    /// Real-time waits keep working when Time.timeScale is 0; the 1 s gives the gate animation time
    /// before the scene loads.
    /// </summary>
    public IEnumerator RestartC()
    {
        anim.SetTrigger("endgate");
        yield return new WaitForSecondsRealtime(1f);
        SceneManager.LoadScene("spaceio");
        // end is static, so the cleared value carries into the loaded scene.
        end = false;


    }

    public void speedbostvoid(GameObject obj)
    {
        StartCoroutine(speedbost(obj));
    }
    /// <summary>
    /// Doubles the movement speed of a "Player" or "enemy" object for 6 seconds, then restores the
    /// speed read at the start and switches back to normal thrust and the unboosted flag; other
    /// tags are ignored.
    /// </summary>
    IEnumerator speedbost(GameObject obj)
    {

        if (obj.tag == "Player")
        {
            movement movement = obj.GetComponent<movement>();
            float startspeed = movement.movementSpeed;
            movement.movementSpeed = startspeed * 2;
            yield return new WaitForSeconds(6);

            movement.movementSpeed = startspeed;
            obj.GetComponent<Ship>().boosted = false;

            obj.GetComponent<Ship>().thrustboosted.gameObject.SetActive(false);
            obj.GetComponent<Ship>().thrust1.gameObject.SetActive(true);

        }
        if (obj.tag == "enemy")
        {
            enemy enemy = obj.GetComponent<enemy>();
            float startspeed = enemy.movementSpeed;
            enemy.movementSpeed = startspeed * 2;
            yield return new WaitForSeconds(6);

            enemy.movementSpeed = startspeed;
            obj.GetComponent<Ship>().boosted = false;

            obj.GetComponent<Ship>().thrustboosted.gameObject.SetActive(false);
            obj.GetComponent<Ship>().thrust1.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// DoubleDamage blocks stacking, so a second pickup during the 7 real-time seconds does
    /// nothing.
    /// </summary>
    public IEnumerator damageBoost(GameObject obj)
    {

        Ship ship = obj.GetComponent<Ship>();

        if (ship.DoubleDamage == false)
        {
            ship.DoubleDamage = true;

            float startDamage = ship.damage;
            ship.damage = startDamage * 2f;
            yield return new WaitForSecondsRealtime(7);

            // Only the added amount is removed, keeping other changes made meanwhile: damage 4
            // goes to 8; if it became 10 meanwhile, it ends at 10 − 8 + 4 = 6.
            ship.damage = ship.damage - startDamage * 2f + startDamage;

            ship.DoubleDamage = false;
        }
    }
    public void damageBoostStart(GameObject obj)
    {
        StartCoroutine(damageBoost(obj));

    }



    /// <summary>
    /// Places 3 collectibles of one of three kinds (Range(1, 4) yields 1 to 3); each also raises
    /// meteorcount.
    /// </summary>
    void spawnCollectibles()
    {
        for (int i = 0; i < 3; i++)
        {
            Vector3 position = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            int whichcollectible = Random.Range(1, 4);
            meteorcount++;

            if (whichcollectible == 1)
            {

                instance.SpawnFromPool("damageboost", position, Quaternion.identity);

            }
            if (whichcollectible == 2)
            {



                instance.SpawnFromPool("healthadd", position, Quaternion.identity);


            }
            if (whichcollectible == 3)
            {

                instance.SpawnFromPool("speedboost", position, Quaternion.identity);
            }

        }
    }

    public GameObject SpawnRotator(Vector3 Pos)
    {
        return Instantiate(RotateAroundObject, Pos, Quaternion.identity);
    }

    public void GoToMenu()
    {
        StartCoroutine(GoToMenuC());
    }
    public IEnumerator GoToMenuC()
    {
        anim.SetTrigger("endgate");

        yield return new WaitForSecondsRealtime(1f);

        SceneManager.LoadScene("Menu");

        end = false;

    }

    /// <summary>
    /// The equipped ship's class name is the PlayerPrefs key of its upgrade level; UpgradeCost is
    /// taken from the stored money through a local variable, so the static money field is not
    /// changed here.
    /// </summary>
    public void UpgradeShip()
    {
        string className = PlayerPrefs.GetString("shipclass");
        int shipupgradelevel = PlayerPrefs.GetInt(className);
        shipupgradelevel++;
        int money = PlayerPrefs.GetInt("money");
        money -= UpgradeCost;
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt(className, shipupgradelevel);

    }

    public void ShowLB()
    {
        Firebase_script.ShowLeaderboardUI();
    }

    /// <summary>
    /// Waits 1 s before and 1 s after the gate trigger, so the meteors' end and the closing
    /// animation can play before the main scene loads.
    /// </summary>
    public IEnumerator load_scene_tutorial()
    {
        yield return new WaitForSecondsRealtime(1f);
        anim.SetTrigger("endgate");

        yield return new WaitForSecondsRealtime(1f);
        SceneManager.LoadScene("spaceio");
    }
}
