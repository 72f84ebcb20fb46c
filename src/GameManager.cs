/*
 * Counts connected joysticks whose name contains "Controller" and caps the count at four. It
 * spawns one player prefab per joystick at the children of "Spawn", with IDs 0 upward. It also
 * runs the delayed respawn that ActionCharacter requests after a death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using System;

public class GameManager : MonoBehaviour
{
    public ActionCharacterUserControl playerPrefab;
    private int numberJoystick;
    float timer;
    public float TimeToRespawn;
    // Use this for initialization
    void Awake()
    {
        // With no matching joystick only a log is written and no players are created.
        numberJoystick = Array.FindAll(Input.GetJoystickNames(), p => p.Contains("Controller")).Length;
        if (numberJoystick < 1)
        {
            Debug.Log("error");
        }
        
        numberJoystick = Mathf.Min(numberJoystick,4);
        CreatePlayer();
    }


    private void CreatePlayer()
    {
        for (int i = 0; i < numberJoystick; i++)
        {
            var player = Instantiate(playerPrefab, transform.FindChild("Spawn").GetChild(i).position, Quaternion.identity);
            player.ID = i;
        }
    }

   IEnumerator WaitTime(GameObject player)
    {
        // isDead is cleared at the start, while the object is still inactive, so the character
        // revives in its normal state.
        player.GetComponent<Animator>().SetBool("isDead", false);
        yield return new WaitForSeconds(TimeToRespawn);
        // The integer Random.Range excludes its upper bound, so it picks child 0 to 3, and Spawn
        // needs four children.
        player.transform.position = GameObject.Find("Spawn").transform.GetChild(UnityEngine.Random.Range(0, 4)).transform.position;
        player.SetActive(true);

    }
    public void startRespawn(GameObject player)
    {
        StartCoroutine(WaitTime(player));
    }
}
