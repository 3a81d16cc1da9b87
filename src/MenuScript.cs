using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// _script that checks at the start wether or not there is a input. if not our beloved user will be called Player25489.
/// </summary>
///
public class MenuScript : MonoBehaviour
{
    public TMP_InputField NameInput;
    public TextMeshProUGUI balance;
    public Animator anim;
    public Material shipcolor;
    public TextMeshProUGUI lvltext;

    void Start()
    {
        anim.SetTrigger("open");
        // GetString returns an empty string, not null, when unset, so this always runs.
        if (PlayerPrefs.GetString("playername") != null)
        {
            NameInput.text = PlayerPrefs.GetString("playername");
            
           
        }
    }
    private void Update()
    {
        balance.text = PlayerPrefs.GetInt("money").ToString();
        lvltext.text = "LVL" + PlayerPrefs.GetInt("playerlevel").ToString();
    }
    //starts the playing scene if there is not user input the player is named Player25489
    public void OnButtonStart()
    {
        StartCoroutine(OpenGate());
    }
    public IEnumerator OpenGate()
    {
        anim.SetTrigger("gate");
        yield return new WaitForSecondsRealtime(2f);
        // An empty name field falls back to the default pilot name so the round can rename the
        // player ship.
        if (NameInput.text == string.Empty)
        {
            
            PlayerPrefs.SetString("playername", "Player25489");
        }
        else
        {
            PlayerPrefs.SetString("playername", NameInput.text);
        }
        // The key is 0 until the first start, which sends a new pilot to the tutorial once.
        int FirstTime = PlayerPrefs.GetInt("ErsteMal");
        if (FirstTime != 0)
        {
            SceneManager.LoadScene("spaceio");
        }
        else
        {
            PlayerPrefs.SetInt("ErsteMal", 1);
            SceneManager.LoadScene("Tutorial");
        }
    }
}
