using UnityEngine;

/// <summary>
/// this script handles the healt boosts that can be collected on the playing field. health boosts 
/// rotate around. if the collider gets triggered by a player or enemy ship the boost gets collected
/// and the health boost of the ship is applied.
/// </summary>
public class HealthBoost : MonoBehaviour
{
    
    LeaderBoard LB;
    // Start is called before the first frame update
    void Start()
    {
        LB = GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>();
    }

    // ridiculously simple script that lets the collectable rotate around on the play field.
    void Update()
    {
        transform.Rotate(0.0f, 0.0f, 100.0f * Time.deltaTime);
    }
    //// Adds health to the player or enemy ship based on the collectible
    private void OnTriggerEnter(Collider collider)
    {
        // The root's tag decides who collected it, so collider children of a ship still count.
        if (collider.transform.root.gameObject.tag == "Player" || (collider.transform.root.gameObject.tag == "enemy"))
        {
            Ship shipComponent = collider.gameObject.GetComponentInParent<Ship>();
            // Assumes the collider has a Ship in its parents; otherwise this throws.
            shipComponent.HealthBoost();
            gamemanager.MedKitsCollected += 1;
            gameObject.SetActive(false);
            LB.OnDiamondDestroy();
        }
    }
}
