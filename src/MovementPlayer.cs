/*
 * Each frame, moves the Rigidbody by the Rewired player's raw stick values on x and y. The values
 * are not scaled by deltaTime, so each frame the body moves by up to one unit per axis.
 */
using UnityEngine;
using Rewired;

public class MovementPlayer : MonoBehaviour {

    private Rigidbody body;
    private Player player;
    public int ID;
    // Use this for initialization
    void Start () {
        body = GetComponent<Rigidbody>();
        player = ReInput.players.GetPlayer(ID);
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 velocity = Vector3.zero;
        velocity.x = player.GetAxis("Horizontal");
        velocity.y = player.GetAxis("Vertical");
        body.MovePosition(body.position + velocity);
	}
}
