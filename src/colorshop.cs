/*
 * Runs one color entry in the ship shop, keyed by its GameObject name, with all state kept in
 * PlayerPrefs: status 0 means not owned, 1 owned and 2 equipped, while currentcolor names the
 * equipped entry and money holds the balance. Update re-reads these each frame to switch buttons
 * and apply the color, and onbuy and onequip only write PlayerPrefs, leaving the display to
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class colorshop : MonoBehaviour
{
    public int status;
    public Button buybutton;
    public Button equipbutton;
    public TextMeshProUGUI equiptext;
    public int balance;
    public string currentlyusedcolor;
    public Color color;
    public Material shipcolor;
    // Start is called before the first frame update
    void Start()
    {
        currentlyusedcolor=PlayerPrefs.GetString("currentcolor");
        balance=PlayerPrefs.GetInt("money");
        status=PlayerPrefs.GetInt(gameObject.name);
        currentlyusedcolor=PlayerPrefs.GetString("currentcolor");
        // With no saved color yet, the entry named red marks itself owned and equipped, so a first
        // run starts with red.
        if(currentlyusedcolor==string.Empty && gameObject.name=="red")
        {
            PlayerPrefs.SetString("currentcolor",gameObject.name);
            PlayerPrefs.SetInt(gameObject.name,2);
        }
    }

    // Update is called once per frame
    void Update()
    {
        currentlyusedcolor=PlayerPrefs.GetString("currentcolor");
        balance=PlayerPrefs.GetInt("money");
        status=PlayerPrefs.GetInt(gameObject.name);
        if(status==0)
        {
            buybutton.gameObject.SetActive(true);
            equipbutton.gameObject.SetActive(false);
        }
        if(status==1)
        {
            buybutton.gameObject.SetActive(false);
            equipbutton.gameObject.SetActive(true);
            equiptext.text="equip";
        }
        if(status==2 && currentlyusedcolor==gameObject.name)
        {
            buybutton.gameObject.SetActive(false);
            equipbutton.gameObject.SetActive(true);
            equiptext.text="equipped";
            shipcolor.SetColor("_Color",color);
            GameObject.Find("Color").GetComponent<color>().PlayerColor=color;
        }
        // Once another entry becomes current, this stale status 2 drops to 1 on the next frame, so
        // only the current entry stays equipped.
        if(status==2 && currentlyusedcolor!=gameObject.name)
        {
            PlayerPrefs.SetInt(gameObject.name,1);
        }
    }
    public void onbuy()
    {
        // Buying costs 20: a balance of 35 becomes 15, and a balance below 20 changes nothing.
        if(balance>=20)
        {
            PlayerPrefs.SetInt(gameObject.name,2);
            PlayerPrefs.SetString("currentcolor",gameObject.name);
            balance-=20;
            PlayerPrefs.SetInt("money",balance);
        }
    }
    public void onequip()
    {
        if(status==1)
        {
            PlayerPrefs.SetInt(gameObject.name,2);
            PlayerPrefs.SetString("currentcolor",gameObject.name);
        }
    }
}
