using UnityEngine;

/// <summary>
/// Travels forward until it is range units from where it started, then destroys itself.
/// </summary>
public class bullet : MonoBehaviour {
    public float speed;
    public float range = 10;

    private Vector3 startPos;

    private GameObject player;
    private GameManager gameManager;
    private Animator animator;

    // Use this for initialization
    void Start () {
        startPos = transform.position;
        gameManager = FindObjectOfType<GameManager>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Vector3.Distance(startPos,transform.position) < range)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.tag);
        // The shooter gets the point and the victim respawns. Hitting any "Player", including the
        // shooter, counts, unless it is already dying.
        if (other.gameObject.tag == "Player" && !other.gameObject.GetComponent<Animator>().GetBool("isDead"))
        {
            player.GetComponent<ActionCharacter>().SetPoint();
            other.gameObject.GetComponent<ActionCharacter>().respawn();
            Destroy(gameObject);
        }



    }
    /// <summary>
    /// Must be called before any hit, otherwise player is null.
    /// </summary>
    public void SetPlayer(GameObject p)
    {
        player = p;
    }
}
