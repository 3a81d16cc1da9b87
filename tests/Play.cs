using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process, as on a phone: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the host, as a new install on a phone.
public abstract class Play
{
    protected Play()
    {
        // A new process starts with these statics clear; earlier tests may have set them.
        gamemanager.end = false;
        gamemanager.Tused = false;
        TutorialManager.Tused = false;
        Host.Start();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Host.Do(line));
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Find<TMPro.TextMeshProUGUI>(name).text; }

    protected static GameObject[] Active(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    // A returning pilot named Ace: the start opens the round.
    protected static Ship ToRound()
    {
        PlayerPrefs.SetInt("ErsteMal", 1);
        Do("type Ace", "press MenuManager OnButtonStart", "wait 2.1");
        return Find<Ship>("Ace");
    }

    protected static GameObject[] Lasers(string owner)
    {
        return Active("laser").Where(l => l.GetComponent<laser>().LaserOwner == owner && l.name.StartsWith("lasers")).ToArray();
    }
}
