/*
 * Times a radar pulse. Shoot sets wave and plays the "Wave" child's sound, and Update clears wave
 * once the timer passes time. ActionCharacter.Move checks wave so a new pulse cannot start while
 * one is active. After the object first becomes visible, every later OnEnable, such as a respawn,
 * fires a pulse automatically.
 */
using UnityEngine;

public class Wave : MonoBehaviour {
    public float time;
    public float Range;
    private float speedUp;
    private float speedDown;
    public bool wave;
    private float timer;
    bool start;
    private AudioSource waveAudio;
	// Use this for initialization
	void Awake () {
        timer = 0;
        waveAudio = transform.FindChild("Wave").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        if (wave)
        {
            timer += Time.deltaTime;
            if (timer > time)
            {
                // The timer resets to zero so the next pulse counts from the start.
                timer = 0;
                wave = false;
            }
        }
    }

    public void Shoot()
    {
        wave = true;
        waveAudio.Play();
    }
    void OnEnable()
    {
        if (start) gameObject.GetComponent<Wave>().Shoot();
    }
    void OnBecameVisible()
    {
        // Recolors the radar particles to the team color before the first automatic pulse.
        Color color = GetComponent<ActionCharacterUserControl>().color;
        GetComponent<ActionCharacter>().radar.GetComponent<ParticleSystem>().startColor = color;
        gameObject.GetComponent<Wave>().Shoot();
        start = true;
    }
}
