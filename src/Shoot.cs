using UnityEngine;

/// <summary>
/// Spawns the projectile prefab indexed by the owner's player ID. bullet needs one entry per ID in
/// use.
/// </summary>
public class Shoot : MonoBehaviour {
    public GameObject[] bullet;
    public GameObject shuriken;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void shoot()
    {
       GameObject shoot =  Instantiate(bullet[transform.parent.GetComponent<ActionCharacterUserControl>().ID], transform.position, transform.rotation);
       // Records the shooter so that a hit credits the right player.
       shoot.GetComponent<bullet>().SetPlayer(transform.parent.gameObject);
    }

}
