/*
 * Shop entry for one ship, whose object name is its class name. Ownership is kept in PlayerPrefs
 * as a float "<name>Status": 0 unbought, 1 bought, 2 equipped; "shipclass" holds the equipped
 * class, and each class name is also the key of its upgrade level. Update polls these keys every
 * frame to set the buttons, price and stat sliders, while the buy, equip, upgrade and add-money
 * handlers only write PlayerPrefs and balance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class shop : MonoBehaviour
{
    public Button buybutton;
    public Button equipbutton;
    public TextMeshProUGUI eqipButtontext;
    public TextMeshProUGUI pricetext;
    public int balance;
    public int price;
    public float status;
    public string shipclass;
    public string currentclass;
    public Slider healthslider;
    public Slider damageslider;
    public Slider firerateslider;
    public GameObject upgradeinfopanel;
    public TextMeshProUGUI level;
    public Material shipcolor;
    public TextMeshProUGUI AttackText;
    public TextMeshProUGUI FireRateText;
    public TextMeshProUGUI HealthText;
    public int NeededLevel;
    public int currentlevel;

    void Start()
    {
        // shipclass is the object's name, so scene object names must match the class keys.
        shipclass = gameObject.name;
        currentclass=PlayerPrefs.GetString("shipclass");
        Debug.Log(currentclass);
        level.text = "LVL" + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")).ToString();
        status = PlayerPrefs.GetFloat(gameObject.name + "Status");
        // On first run, with no class stored, the basicship entry marks itself bought and
        // equipped.
        if(currentclass==string.Empty && gameObject.name=="basicship")
        {
            PlayerPrefs.SetFloat(gameObject.name + "Status", 2);
            PlayerPrefs.SetString("shipclass", shipclass);   
        }


    }
    void Update()
    {
        currentlevel = PlayerPrefs.GetInt("playerlevel");
        balance = PlayerPrefs.GetInt("money");
        status = PlayerPrefs.GetFloat(gameObject.name + "Status");
        // Stats use this entry's base values plus the equipped class's upgrade level, with integer
        // division: basicship at level 9 shows health 109 (slider 109/300), attack 2 + 9/4 = 4
        // (4/27) and fire rate 2 + 9/10 = 2 (2/14).
        if (shipclass == "basicship")
        {
            healthslider.value = (100 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
            damageslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 4) / 27f;
            firerateslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;
            AttackText.text = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 4).ToString();
            HealthText.text = (100 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))).ToString();
            FireRateText.text = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10).ToString();


        }
        if (shipclass == "tankship")
        {
            healthslider.value = (200 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
            damageslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5) / 27f;
            firerateslider.value = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;
            AttackText.text = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5).ToString();
            HealthText.text = (200 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))).ToString();
            FireRateText.text = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10).ToString();

        }
        if (shipclass == "fastship")
        {
            healthslider.value = (80 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
            damageslider.value = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5) / 27f;
            firerateslider.value = (4 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;
            AttackText.text = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5).ToString();
            HealthText.text = (80 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))).ToString();
            FireRateText.text = (4 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10).ToString();

        }
        if (status == 0)
        {
            equipbutton.gameObject.SetActive(false);
            buybutton.gameObject.SetActive(true);
            upgradeinfopanel.SetActive(false);
            // Below the needed player level the price label shows the level needed instead.
            if (currentlevel >= NeededLevel)
            {
                pricetext.text = price.ToString();
            }
            else if (currentlevel < NeededLevel)
            {
                pricetext.text = "LVL" + NeededLevel.ToString();
            }
       
            
            
        }
        if (status == 2 && PlayerPrefs.GetString("shipclass") == gameObject.name)
        {
            equipbutton.gameObject.SetActive(true);
            buybutton.gameObject.SetActive(false);
            eqipButtontext.text = "equipped";
            pricetext.gameObject.SetActive(false);
            upgradeinfopanel.SetActive(true);
            level.text = "LVL" + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")).ToString();
        }
        // Equipping another ship unequips this one: its status drops to 1 here, and the "equip"
        // state shows from the next frame, because this frame's status value is still 2.
        if (status == 2 && PlayerPrefs.GetString("shipclass") != gameObject.name)
        {
            PlayerPrefs.SetFloat(gameObject.name + "Status", 1);
        }
        else if (status == 1)
        {
            equipbutton.gameObject.SetActive(true);
            buybutton.gameObject.SetActive(false);
            eqipButtontext.text = "equip";
            upgradeinfopanel.SetActive(false);

        }
        
        
    }
    /// <summary>
    /// Uses balance and currentlevel as read by the last Update; buying sets status 1, not
    /// equipped.
    /// </summary>
    public void onbuy()
    {
        if (balance >= price && currentlevel>=NeededLevel)
        {
            balance -= price;
            PlayerPrefs.SetInt("money", balance);
            equipbutton.gameObject.SetActive(true);
            buybutton.gameObject.SetActive(false);
            PlayerPrefs.SetFloat(gameObject.name + "Status", 1);

        }

    }
    /// <summary>
    /// Only a bought, unequipped ship (status 1) can be equipped; the old ship is demoted by its
    /// own Update.
    /// </summary>
    public void equip()
    {
        if (PlayerPrefs.GetFloat(gameObject.name + "Status") == 1)
        {
            PlayerPrefs.SetFloat(gameObject.name + "Status", 2);
            PlayerPrefs.SetString("shipclass", shipclass);

        }
       


    }
    /// <summary>
    /// Raises the equipped class's level for a fixed 50 and redraws the sliders at once with the
    /// same formulas as Update.
    /// </summary>
    public void UpgradeShip()
    {
        if (balance >= 50)
        {
            string className = PlayerPrefs.GetString("shipclass");
            int shipupgradelevel = PlayerPrefs.GetInt(className);
            shipupgradelevel++;
            balance -= 50;
            PlayerPrefs.SetInt("money", balance);
            PlayerPrefs.SetInt(className, shipupgradelevel);
            level.text = "LVL" + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")).ToString();
            if (shipclass == "basicship")
            {
                healthslider.value = (100 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
                damageslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 4) / 27f;
                firerateslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;

            }
            if (shipclass == "tankship")
            {
                healthslider.value = (200 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
                damageslider.value = (2 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5) / 27f;
                firerateslider.value = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;

            }
            if (shipclass == "fastship")
            {
                healthslider.value = (80 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass"))) / 300f;
                damageslider.value = (1 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 5) / 27f;
                firerateslider.value = (4 + PlayerPrefs.GetInt(PlayerPrefs.GetString("shipclass")) / 10) / 14f;

            }

        }   
    }
    /// <summary>
    /// Adds 100 to the balance and saves it.
    /// </summary>
    public void addmoney()
    {
        balance += 100;
        PlayerPrefs.SetInt("money", balance);

    }


}
