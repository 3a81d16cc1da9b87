/*
 * Scrolls the shop list. The buttons shift a target by 0.38, and Update eases the scrollbar toward
 * it by 0.025 each frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class moveshop : MonoBehaviour
{

    public GameObject[] shopships;

    public float shipcount;

    public float moveshopvalue;
    public Scrollbar scrollbar;

    public float neededvalue;

    void Start()
    {
        neededvalue = 0;
        shopships = GameObject.FindGameObjectsWithTag("shipinshop");
    }

    void Update()
    {
        if (scrollbar.value < neededvalue)
        {
            scrollbar.value += 0.025f;
        }

        if(scrollbar.value > neededvalue)
        {
            scrollbar.value -= 0.025f;
        }


    }


    public void moveright()
    {
        // From 0, two presses reach 0.76, and the check then blocks a third.
        if(neededvalue < 0.75)
        {
            neededvalue = neededvalue + 0.38f;
        }



    }

    public void moveleft()
    {
        if (neededvalue > 0)
        {
            neededvalue = neededvalue - 0.38f;
        }
           

        
    }
}
