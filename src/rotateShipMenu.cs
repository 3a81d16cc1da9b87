using UnityEngine;

public class rotateShipMenu : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // A fixed 0.1 degrees per frame, so the spin follows the frame rate.
        transform.Rotate(0, 0, 0.1f);
    }
}
