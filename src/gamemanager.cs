using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Firebase.Analytics;
/// <summary>
/// Drives one round: object pools, meteor and collectible spawning, the live top-three board, the
/// end screen, and saving of experience, level and currency to PlayerPrefs.
/// </summary>
public class gamemanager : MonoBehaviour
{


    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }
    public float waitingForNextSpawn = 10;
    public float theCountdown = 10;
    public Ship PlayerShip;
    public GameObject meteor1;
    public TextMeshProUGUI lowfuel;
    public GameObject meteor2;
    public int meteorcount;
    public TextMeshProUGUI firstplace;
    public TextMeshProUGUI secondplace;
    public TextMeshProUGUI thirdplace;
    public TextMeshProUGUI firstkilltext;
    public TextMeshProUGUI secondkilltext;
    public static string killtext;
    public static bool Tused;
    public float timer;
    public int minutes;
    public int seconds;
    public TextMeshProUGUI timertext;
    public static bool end;
    public TextMeshProUGUI firstplace2;
    public TextMeshProUGUI secondplace2;
    public TextMeshProUGUI thirdplace2;
    public TextMeshProUGUI fourthplace;
    public TextMeshProUGUI fifthplace;
    public TextMeshProUGUI sixthplace;
    public TextMeshProUGUI seventhplace;
    public Animator anim;
    public bool once;
    public static string boostgameobjectname;
    public GameObject DamageBoost;
    public GameObject SpeedBoost;
    public GameObject HealthBoost;
    public GameObject Fuel;
    public static int playerlevel;
    public static float playerexperience;
    public static float gainedexperience;
    public static int diamondscollected;
    public static float neededexperience;
    public TextMeshProUGUI currentplayerlevel;
    public TextMeshProUGUI nextplayerlevel;
    public int nextplayerlevelint;
    public Slider playerlevelslider;

    public static gamemanager instance;
    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> pooldictionary;
    public string player;
    public Dictionary<string, Color> colorDictionary = new Dictionary<string, Color>();
    // variables for the animation where the money goes from 0 to the collected amount
    public float sliderfiller;
    public static int money;
    public int position;
    public TextMeshProUGUI endtextposition;
    public TextMeshProUGUI meteorscollected;
    public TextMeshProUGUI moneytext;
    public int moneyvisual;
    // to controle the animation of the end of the game only
    public ParticleSystem endeffect;
    LeaderBoard LB;
    public GameObject RotateAroundObject;
    public static List<GameObject> players = new List<GameObject>();

    public static Dictionary<string, int> playersdictionary = new Dictionary<string, int>();
    private SortedList<string, int> playersdictionary2 = new SortedList<string, int>();

    public static int MedKitsCollected = 0;

    public TextMeshProUGUI textupgradeeffect;
    public bool waitforslider;
    public bool waitforfiller;
    public Color firstcolor;
    public Color secondcolor;
    public Color thirdcolor;

    private float FuelTimer = 15f;
    private float FuelTime = 15f;

    public int UpgradeCost = 50;

    //Awake is always called before any Start functions
    void Awake()
    {
        // The dictionaries and list are static, so they outlive the scene; clearing them here
        // stops a reloaded round from adding the same ship names twice, which would make
        // Dictionary.Add throw in Start.
        playersdictionary.Clear();
        colorDictionary.Clear();
        players.Clear();
        instance = this;
        // Renames the player's ship to the stored pilot name before Start builds the dictionaries,
        // because every board lookup below is keyed by GameObject name.
        GameObject.FindWithTag("Player").name = PlayerPrefs.GetString("playername");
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

        // create a empty dictionary
        pooldictionary = new Dictionary<string, Queue<GameObject>>();

        // Experience for the next level grows by 10 per level, e.g. level 3 needs 50 + 30 = 80.
        neededexperience = 50 + (10 * playerlevel);
        // Slider value is a 0..1 fraction, e.g. 40 experience of 80 needed gives 0.5.
        sliderfiller = playerexperience / neededexperience;

        // iterated through all pools. For each pool i create a queue (list)
        // into this queue I instantiate as many objects as set as size.
        // then I deactivate each of those objects and enqueue them to a list.
        foreach (gamemanager.Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }
            // after the list of pooled objects is done, I save it into the dictionary
            pooldictionary.Add(pool.tag, objectPool);
        }
        Application.targetFrameRate = 60;
        timer = 0;
        once = true;
        end = false;

        // Ship names must be unique across enemies and the player, since they key both
        // dictionaries below.
        players.AddRange(GameObject.FindGameObjectsWithTag("enemy"));
        players.AddRange(GameObject.FindGameObjectsWithTag("Player"));

        foreach (GameObject ship in players)
        {
            playersdictionary.Add(ship.gameObject.name, ship.GetComponent<Ship>().points);
            colorDictionary.Add(ship.gameObject.name, ship.GetComponent<Ship>().color);
        }

        meteorcount = 0;
        //** spawning for loop of the meteor at the beginning of the game. Loop is limited at 15 so there are still some free places to spawn during the runtime
        for (int i = 0; i < 15; i++)
        {
            Vector3 pos = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            // Random.Range with ints excludes the upper bound, so this yields only 1 or 2.
            int rand = Random.Range(1, 3);
            meteorcount++;
            if (rand == 1)
            {
                //Generating of random position that is within the radius 

                instance.SpawnFromPool("meteor1", pos, Quaternion.identity);
            }
            else
            {
                instance.SpawnFromPool("meteor2", pos, Quaternion.identity);
            }
        }

    }
    /// <summary>
    /// Recycles rather than creates: the oldest object of the tag is taken, moved and put back at
    /// the end of the queue, so once every object is live the oldest one is reused in place. Throws
    /// for an unknown tag or a pool of size zero.
    /// </summary>
    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        //activate the pooled object, display it at the intended position,
        //update it´s rotation and enqueue it after it has been set.
        GameObject objectToSpawn = pooldictionary[tag].Dequeue();

        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        pooldictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;

    }
    /// <summary>
    /// Holds the level slider still for half a second so the end animation is visible before it
    /// starts filling.
    /// </summary>
    public IEnumerator WaitForSliderDelay()
    {
        yield return new WaitForSeconds(0.5f);
        waitforslider = true;
    }
    void Update()
    {
        if (PlayerShip.gameObject.activeSelf)
        {
            // if the player fuel is below 5 the text fuel will be displayed
            if (PlayerShip.fuel <= 5 && !end)
            {
                lowfuel.gameObject.SetActive(true);
            }
            // otherwise the text fuel will get deactivated
            else if (PlayerShip.fuel > 5 || end == true)
            {
                lowfuel.gameObject.SetActive(false);
            }
        }
        else
        {
            if (PlayerShip.fuel > 5)
            {
                lowfuel.gameObject.SetActive(false);
            }
        }


        // The slider climbs 0.01 per frame toward the earned fraction; waitforfiller turns true
        // only once it has caught up.
        if (sliderfiller < playerexperience / neededexperience && waitforslider)
        {
            sliderfiller += 0.01f;
            waitforfiller = false;
        }
        else if (sliderfiller >= playerexperience / neededexperience && waitforslider)
        {
            waitforfiller = true;
        }

        ///**ui***PlayerLeveling!
        playerlevelslider.value = sliderfiller;
        //checkt ob wenn das erfahrungslevel des spielers hoeher ist oder gleich dem benoetigten level ist
        if (playerexperience >= neededexperience && waitforslider == true && waitforfiller == true)
        {
            //der player level wird dann um 1 erhoeht
            playerlevel++;
            PlayerPrefs.SetInt("playerlevel", playerlevel);
            sliderfiller = 0;
            playerlevelslider.value = sliderfiller;
            playerexperience -= neededexperience;
            PlayerPrefs.SetFloat("playerexperience", playerexperience);
            //die ui wird angepasst
            nextplayerlevelint++;
            currentplayerlevel.text = playerlevel.ToString();
            nextplayerlevel.text = nextplayerlevelint.ToString();
            //der benoetigte wert fuer das naechste level wird errechnet
            neededexperience = 50 + (10 * playerlevel);
        }
        //////




        timer += Time.deltaTime;


        /////leaderboard
        //sorts the player-dictionary, saving it into a new, sorted list. 
        List<KeyValuePair<string, int>> playerlist = playersdictionary.OrderByDescending(x => x.Value).ToList();
        // First, Skip(1).First() and Skip(2).First() throw unless at least three ships are
        // registered.
        KeyValuePair<string, int> firstpl = playerlist.First();
        firstplace.text = "#1 " + firstpl.Key;
        if (firstplace.color != colorDictionary[firstpl.Key])
        {
            firstplace.color = colorDictionary[firstpl.Key];
        }

        if (GameObject.FindWithTag("Player") != null)
        {
            player = GameObject.FindWithTag("Player").name;
        }

        KeyValuePair<string, int> secondpl = playerlist.Skip(1).First();
        secondplace.text = "#2 " + secondpl.Key;
        if (secondplace.color != colorDictionary[secondpl.Key])
        {
            secondplace.color = colorDictionary[secondpl.Key];
        }
        KeyValuePair<string, int> thirdpl = playerlist.Skip(2).First();
        thirdplace.text = "#3 " + thirdpl.Key;
        if (thirdplace.color != colorDictionary[thirdpl.Key])
        {
            thirdplace.color = colorDictionary[thirdpl.Key];
        }
        /////////////

        //**GameLogic**//


        bool first;
        //meteorspawning counting 
        theCountdown -= Time.deltaTime;

        // Spawning stops once meteorcount passes 25; collectibles also raise this count, and the
        // count is never lowered here.
        if (theCountdown <= 0 && meteorcount <= 25)
        {
            theCountdown = waitingForNextSpawn;
            spawnmeteors();
            spawnCollectibles();
            LB.OnMeteorDestroy();
        }


        // when the game ends the first thing that happens is that the anim gets triggered wich brings a black background ontop of the background
        // the character gets de spawned aswell. Bevore this triggers the coroutine wait gets activated it waits half a second so the anim can be seent.
        // after a second the black background is fully on the screen so any layered stuff hast to be despawned during this.
        // the highscoreboard and the cold down symbol is de spawning. 
        // at the same time the step by step count in of the money begins, the text that shows the amount of diamonds collected 
        // get updated, the highscoreboard gets a final turned in. the playerleveling system gets updated.
        if (end == true && once == true)
        {
            StartCoroutine(WaitForSliderDelay());
            once = false;
            endeffect.Play();
            //////////////////////////////
            //Analytics
            FirebaseAnalytics.LogEvent("end_game_stats",
            new Parameter("number_of_game", PlayerPrefs.GetInt("games_played")),
            new Parameter("level_of_ship", PlayerShip.shiplevel),
            new Parameter("class_of_ship", PlayerShip.shipclass),
            new Parameter("kills", PlayerShip.kills),
            new Parameter("play_duration", timer),
            new Parameter("deaths", PlayerShip.deaths));



            PlayerShip.gameObject.SetActive(false);
            anim.SetTrigger("end");
            /////////
            if (money > moneyvisual)
            {
                moneyvisual++;
            }
            moneytext.text = "+" + diamondscollected.ToString();
            ///////
            firstplace2.text = "#1 " + firstpl.Key;
            secondplace2.text = "#2 " + secondpl.Key;
            thirdplace2.text = "#3 " + thirdpl.Key;
            // The end board needs at least seven ships; fewer make First throw.
            KeyValuePair<string, int> four = playerlist.Skip(3).First();
            fourthplace.text = "#4 " + four.Key;
            KeyValuePair<string, int> five = playerlist.Skip(4).First();
            fifthplace.text = "#5 " + five.Key;
            KeyValuePair<string, int> six = playerlist.Skip(5).First();
            sixthplace.text = "#6 " + six.Key;
            KeyValuePair<string, int> seven = playerlist.Skip(6).First();
            seventhplace.text = "#7 " + seven.Key;

           

            first = true;
            //iterates through the playerlist in order to find out on what position the player is and then..
            if (first)
            {
                first = false;


                // position counts ranks up to and including the player's own entry, giving a
                // 1-based finishing place.
                foreach (var highscoreShip in playerlist)
                {
                    if (highscoreShip.Key != player)
                    {
                     
                        position++;
                    }
                    else
                    {
                        position++;
                        //..displays this position on the screen...
                        endtextposition.text = "You finished #" + position;
                        //..and how many meteors the player has collected
                        meteorscollected.text = "you collected " + diamondscollected + " diamonds";
                        /** player level system and money system*/
                        playerexperience += PlayerShip.kills * 10 + PlayerShip.shiplevel * 2;
                        PlayerPrefs.SetFloat("playerexperience", playerexperience);
                        money += diamondscollected;
                        PlayerPrefs.SetInt("money", money);

                    }


                }



            }
            else
            {

            }
        }

        // every 15 seconds a fuel canister gets deployed on a random position in the radius if the player is missing fuel he can collect this.
        if (FuelTimer <= 0)
        {
            FuelTimer = FuelTime;
            Vector3 pos = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            instance.SpawnFromPool("fuel", pos, Quaternion.identity);
        }
        else
        {
            FuelTimer -= Time.deltaTime;
        }
    }

    /////////////////////////
    /// spawning
    /// //////////////////////
    // spawning of the meteors based on a random number chooses either of the two prefabs and spawns them on a random position in the radius
    // of the playing area
    // a counter counts the amount of meteors within the playing field an the "theCountdown" timer gets resetted
    private void spawnmeteors()
    {
        for (int i = 0; i < 15; i++)
        {
            Vector3 pos = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            int rand = Random.Range(1, 3);
            meteorcount++;
            if (rand == 1)
            {
                //Generating of random position that is within the radius 

                instance.SpawnFromPool("meteor1", pos, Quaternion.identity);
            }
            else if (rand == 2)
            {
                instance.SpawnFromPool("meteor2", pos, Quaternion.identity);
            }
        }
    }
    public void firstkillstart()
    {
        StartCoroutine(firstkill());
    }
    public void secondkillstart()
    {
        StartCoroutine(secondkill());
    }
    public IEnumerator firstkill ()
    {
        Tused = true;
        firstkilltext.text = killtext;
        yield return new WaitForSeconds(3f);
        Tused = false;
        firstkilltext.text = string.Empty;
    }
    public IEnumerator secondkill()
    {
        secondkilltext.text = killtext;       
        yield return new WaitForSeconds(3f);
        secondkilltext.text = string.Empty;
    }



    public void restart()
    {
        StartCoroutine(RestartC());
    }
    public IEnumerator RestartC()
    {
        anim.SetTrigger("endgate");
        yield return new WaitForSecondsRealtime(1f);
        //restart the game pressed in the end screen is pressed and all layer of the finish effects are been turned off
        SceneManager.LoadScene("spaceio");
        // Static flag is reset because it would otherwise survive into the loaded scene.
        end = false;
    }
    /***Speedboost */
    //start the speedboost coroutine
    public void speedbostvoid(GameObject obj)
    {
        StartCoroutine(speedbost(obj));
    }
    // decides wether the given game boject is either a enemy or a player and gives the specific speed boost stat
    private IEnumerator speedbost(GameObject obj)
    {
        if (obj.tag == "Player")
        {

            movement movement = obj.GetComponent<movement>();
            float startspeed = movement.movementSpeed;
            movement.movementSpeed = startspeed * 2f;
            // after 6 seconds the speedboost activation gets removed and the player speed value gets restarted.
            yield return new WaitForSeconds(6f);
            movement.movementSpeed = startspeed;
            obj.GetComponent<Ship>().boosted = false;
            obj.GetComponent<Ship>().thrustboosted.gameObject.SetActive(false);
            obj.GetComponent<Ship>().thrust1.gameObject.SetActive(true);
        }

        if (obj.tag == "enemy")
        {
            enemy enemy = obj.GetComponent<enemy>();
            float startspeed = enemy.movementSpeed;
            enemy.movementSpeed = startspeed * 2f;
            yield return new WaitForSeconds(6f);
            enemy.movementSpeed = startspeed;
            obj.GetComponent<Ship>().boosted = false;
            obj.GetComponent<Ship>().thrustboosted.gameObject.SetActive(false);
            obj.GetComponent<Ship>().thrust1.gameObject.SetActive(true);
        }

    }
    /**damageboost  */
    //start the damage boost coroutine
    public IEnumerator damageBoost(GameObject obj)
    {
        Ship ship = obj.GetComponent<Ship>();
        // if the ship has already been hit by any damage boost that time the collecting of the boost is unable
        if (ship.DoubleDamage == false)
        {
            ship.DoubleDamage = true;
            float startDamage = ship.damage;
            //hand over the ship to a variable and define its damage (double)
            ship.damage = startDamage * 2;
            // after 7 seconds of damage boost the damage activation gets removed and the player damage value gets restarted.
            yield return new WaitForSecondsRealtime(7f);
            // Removes only the added amount, so other changes to damage during the boost survive;
            // e.g. 10 doubled to 20 returns to 10.
            ship.damage = ship.damage - (startDamage * 2f) + startDamage;
            ship.DoubleDamage = false;
        }

    }
    // start the damage boost coroutine (its a couroutine because of the duration of the boost)
    public void damageBoostStart(GameObject obj)
    {
        StartCoroutine(damageBoost(obj));
    }
    // resposible for spawning health, speed and damage boosts. a random number 1 - 3 decides which of the three cases gets called
    // chosing a random position inside the playing field we spawn 3 collectibles every time the countdown runs out
    // all the boosts have their own prefab we use the pool dictionary to generate the object and its active time: 
    // the state when the player will be able to collect it
    private void spawnCollectibles()
    {
        for (int i = 0; i < 3; i++)
        {
            Vector3 pos = Random.insideUnitCircle * Ship.radius + new Vector2(Ship.centerPosition.x, Ship.centerPosition.y);
            // Yields 1 to 3, one per collectible type.
            int rand = Random.Range(1, 4);
            meteorcount++;
            if (rand == 1)
            {
                instance.SpawnFromPool("damageboost", pos, Quaternion.identity);
            }
            if (rand == 2)
            {
                instance.SpawnFromPool("healthadd", pos, Quaternion.identity);
            }
            if (rand == 3)
            {
                instance.SpawnFromPool("speedboost", pos, Quaternion.identity);
            }
        }
    }

    // function to spawn the game object of the rotating diamonds 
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
        //load the menu scene when the button is pressed
        SceneManager.LoadScene("Menu");
        end = false;
    }

    /// <summary>
    /// Deducts the cost without checking the balance, so money can go negative.
    /// </summary>
    public void UpgradeShip()
    {
        string className = PlayerPrefs.GetString("shipclass");
        int shipupgradelevel = PlayerPrefs.GetInt(className);
        shipupgradelevel += 1;
        int money = PlayerPrefs.GetInt("money");
        money -= UpgradeCost;
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt(className, shipupgradelevel);
    }

    public void ShowLB()
    {
        Firebase_script.ShowLeaderboardUI();
    }

}
