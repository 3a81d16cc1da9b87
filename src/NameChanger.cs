using System.Collections.Generic;
using UnityEngine;

public class NameChanger : MonoBehaviour // used to change the names of enemys
{
    public GameObject[] enemies;
    public string[] names;

    void Awake()
    {
        // Names are drawn without repeats. This needs at least as many names as enemies, or
        // indexing the empty list throws.
        List<string> temp_names = new List<string>();  //create a temp list
        temp_names.AddRange(names);  //add all the names to the temp list
        foreach (GameObject enemy in enemies)  //for each item in enemies
        {
            int random_int = Random.Range(0, temp_names.Count); //creates a random number
            enemy.name = temp_names[random_int]; //renames enemy to a random name
            temp_names.RemoveAt(random_int); //removes name from temp list
        }
    }
}
