using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this class handles the laser. it gets activated when the ship spawns and deactivdated when it despawns or when it collides with
/// a meteor, collectible or any ship.
/// </summary>
public class laser : MonoBehaviour
{
    public string LaserOwner;
    public float damage;
    public float LifeTime = 0.7f;
    private void OnEnable()
    {
        StartCoroutine("Life");
    }
    public void hidebullet()
    {
        transform.root.gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }
    public IEnumerator Life()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        Invoke("hidebullet", LifeTime);
        
    }
    

}
