/*
 * Drives one player character from the input that ActionCharacterUserControl passes to Move every
 * frame. Move moves the CharacterController, turns the character to face where it moves, sets the
 * Animator bools, and starts a radar wave or a shot. Step sound sequences run in the Step
 * coroutine, and the endStep flag stops a second sequence from starting while one plays. After a
 * shot, WaitTime scales speed by reduce for two seconds and then restores speedConst. respawn
 * plays the death sound and hands the deactivated object to GameManager.startRespawn, and SetPoint
 * counts hits on the score text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionCharacter : MonoBehaviour {

    public float speed = 3f;
    private int point = 0;
    private CharacterController characterController;

    private Animator animator;
    float speedConst;
    private float timer;
    public float reload = 1f;
    [Range(0f, 1f)]
    public float reduce = 1f;
    private AudioSource attack;
    private GameObject step;
    private AudioSource audioStep;
    private float delta = 0.2f;
    private bool endStep;
    public GameObject puff;
    public GameObject radar;
    private IEnumerator coroutine;
    // Use this for initialization
    void Start () {
        characterController = GetComponent<CharacterController>();
        // speedConst keeps the inspector speed from before any slowdown, so a shot or the end of
        // WaitTime can restore it.
        speedConst = speed;
        attack = GetComponent<AudioSource>();
        step = transform.FindChild("Step").gameObject;
        audioStep = step.transform.GetChild(0).GetComponent<AudioSource>();
        Color color = GetComponent<ActionCharacterUserControl>().color;
        puff.SetActive(true);
        puff.GetComponentInChildren<Light>().color = color;
        puff.GetComponent<ParticleSystem>().startColor = color;
        puff.GetComponent<ParticleSystem>().Play();
        animator = GetComponent<Animator>();
        // Created here so the StopCoroutine(coroutine) call on the first shot has a target.
        coroutine = WaitTime(2f);
    }
	public int GetPoint()
    {
        return point;
    }
	public void Move (Vector2 move , bool shoot ,bool wave) {
        // A wave only starts when the child Wave is not already inside its active period.
        if(wave && !GetComponentInChildren<Wave>().wave)
        {
            radar.GetComponent<ParticleSystem>().Stop();
            animator.SetBool("Radar", true);
            GetComponentInChildren<Wave>().Shoot();
            radar.SetActive(true);
            Color color = GetComponent<ActionCharacterUserControl>().color;
            radar.GetComponent<ParticleSystem>().startColor = color;

            radar.GetComponent<ParticleSystem>().Play();
        }
        if(move.x != 0 || move.y != 0)
        {
            
                // endStep stays true while a Step sequence runs, so holding the stick does not
                // start a new sequence every frame.
                if (!endStep)
                {
                    StartCoroutine("Step");
                }
                animator.SetBool("Run", true);

        }
        if (move.x == 0 && move.y == 0)
        {
             
            StopCoroutine("Step");
            endStep = false;
            audioStep = step.transform.GetChild(0).GetComponent<AudioSource>();
            animator.SetBool("Run", false);
        }
        // Normalizing gives diagonal input (1,1) a length of 1, so with speed 3 the character
        // covers 3 units per second in any direction.
        Vector3 dir = new Vector3(move.x , 0 , move.y).normalized;
        characterController.Move(dir * speed * Time.deltaTime);
        // This runs only for nonzero input, because LookRotation needs a nonzero direction and the
        // character should keep its last facing when idle.
        if (move.x != 0 || move.y != 0) transform.rotation = Quaternion.LookRotation(dir);
        timer += Time.deltaTime;
        // The timer counts seconds since the last shot. With reload 1, a press 0.5 s after a shot
        // is ignored and leaves the timer running.
        if (shoot && timer > reload )
        {
            StopCoroutine(coroutine);
            animator.SetBool("Shoot", true);
            StopCoroutine("Step");
            endStep = false;
            attack.Play();
            GetComponentInChildren<Shoot>().shoot();
            // Speed is reset before the new WaitTime scales it. With reduce 0.5, quick repeated
            // shots keep the speed at 1.5 and do not shrink it to 0.75.
            speed = speedConst;
            timer = 0;
            coroutine = WaitTime(2f);
            StartCoroutine(coroutine);
        }
	}
    public void SetPoint()
    {
        point++;
        ActionCharacterUserControl character = GetComponent<ActionCharacterUserControl>();
        GetComponent<ActionCharacterUserControl>().text.text = character.team + ": " + point;
    }
    IEnumerator WaitTime(float time)
    {
        // With reduce 1 there is no slowdown, and with reduce 0 the character stands still for the
        // wait.
        speed *= reduce;
        yield return new WaitForSeconds(time);
        speed = speedConst;
    }
    IEnumerator Step()
    {
        endStep = true;
        audioStep = step.transform.GetChild(0).GetComponent<AudioSource>();
        audioStep.Play();
        // Each step waits for its clip length and then a gap of delta seconds. The four children
        // of Step play in order.
        yield return new WaitForSeconds(audioStep.clip.length);
        audioStep.Stop();
        yield return new WaitForSeconds(delta);
        audioStep = step.transform.GetChild(1).GetComponent<AudioSource>();
        audioStep.Play();
        yield return new WaitForSeconds(audioStep.clip.length);
        audioStep.Stop();
        yield return new WaitForSeconds(delta);
        audioStep = step.transform.GetChild(2).GetComponent<AudioSource>();
        audioStep.Play();
        yield return new WaitForSeconds(audioStep.clip.length);
        audioStep.Stop();
        yield return new WaitForSeconds(delta);
        audioStep = step.transform.GetChild(3).GetComponent<AudioSource>();
        audioStep.Play();
        yield return new WaitForSeconds(audioStep.clip.length);
        endStep = false;
    }
    IEnumerator Respawn()
    {
        animator = GetComponent<Animator>();
        animator.SetBool("isDead", true);
        AudioSource dead = transform.FindChild("Dead").GetComponent<AudioSource>();
        dead.Play();
        // The object stays visible for twice the death clip's length before it is deactivated and
        // queued for respawn.
        yield return new WaitForSeconds(dead.clip.length *2);
        gameObject.SetActive(false);
        FindObjectOfType<GameManager>().startRespawn(gameObject);
    }
    public void respawn()
    {
        StartCoroutine(Respawn());
    }

}
