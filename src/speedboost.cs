/*
 * Speed pickup that spins about Z at 100°/s; a player or enemy ship touching it gets SpeedBoost
 * unless already boosted, and the pickup is then deactivated and reported to the leaderboard.
 */
using UnityEngine;

public class speedboost : MonoBehaviour
{
   
    public string collidername;
    private LeaderBoard LB;

    void Start()
    {
        LB = GameObject.Find("LeaderBoard").GetComponent<LeaderBoard>();
    }

    private void OnTriggerEnter(Collider collider)
    {

        // The root object is checked, so a hit on any child collider counts for its ship.
        if (collider.transform.root.gameObject.tag == "Player" || collider.transform.root.gameObject.tag == ("enemy"))
        {
            if (collider.transform.root.gameObject.GetComponent<Ship>().boosted == false)
            {
                collider.transform.root.gameObject.GetComponent<Ship>().SpeedBoost();
            }
            // The pickup is used up even when the ship was already boosted.
            gameObject.SetActive(false);
            LB.OnDiamondDestroy();

        }



    }

    void Update()
    {
        transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
