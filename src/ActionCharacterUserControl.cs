/*
 * Reads one Rewired player's input every frame and forwards the axes and button presses to the
 * ActionCharacter on the same object. GameManager sets ID right after instantiation. ID selects
 * the Rewired player, the team, the color taken from colorTeam, and the UI Text named "Line " plus
 * ID. Only IDs 0 to 3 get a team and text; any other ID leaves text unset.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class ActionCharacterUserControl : MonoBehaviour {

	private Vector2 move;
	private bool shoot;
    private bool wave;
	private ActionCharacter actionCharacter;
    private Player player;
    public int ID;
    public Team team;
    public Color color;
    public Color[] colorTeam;
    /// <summary>
    /// DecisionTeam assigns text, and ActionCharacter.SetPoint later writes the score into it.
    /// </summary>
    public Text text { get; set; }

    private AudioSource spawn;



    public enum Team
    {
        Bat,
        Whale,
        Snake,
        Dolphin
    }
	void Start () {
		actionCharacter = GetComponent<ActionCharacter>();
        player = ReInput.players.GetPlayer(ID);
        DecisionTeam();
        spawn = transform.FindChild("spawn").GetComponent<AudioSource>();
        spawn.Play();

    }
    private void DecisionTeam()
    {
        switch(ID)
        {
            case 0:
                team = Team.Bat;
                // colorTeam needs at least ID+1 entries, and a "Line N" object with a Text must
                // exist for each ID.
                color = colorTeam[0];
                text = GameObject.Find("Line " + ID).GetComponent<Text>();
                    text.text = team + " : " + 0;
                break;
            case 1:
                team = Team.Whale;
                color = colorTeam[1];
                text = GameObject.Find("Line " + ID).GetComponent<Text>();
                text.text = team + " : " + 0;
                break;
            case 2:
                team = Team.Snake;
                color = colorTeam[2];
                text = GameObject.Find("Line " + ID).GetComponent<Text>();
                text.text = team + " : " + 0;
                break;
            case 3:
                team = Team.Dolphin;
                color = colorTeam[3];
                text = GameObject.Find("Line " + ID).GetComponent<Text>();
                text.text = team + " : " + 0;
                break;
            default:
                break;
        }
    }
    private void Update()
    {
        float h = player.GetAxis("Horizontal");
        float v = player.GetAxis("Vertical");
        // GetButtonDown is true only on the frame of the press, so holding Attack does not fire
        // again.
        shoot = player.GetButtonDown("Attack");
        wave = player.GetButtonDown("Wave");
        move = new Vector2(h, v);
        actionCharacter.Move(move, shoot , wave);
	}
}
