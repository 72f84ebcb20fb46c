/*
 * Ends the round timeFinishLevel seconds after this object wakes. It plays its sound, waits two
 * seconds, finds the ActionCharacter with the most points, shows that character's team in the
 * "ScoreText" Text, and after two more seconds loads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
public class EndSession : MonoBehaviour {

    public float timeFinishLevel;
    private AudioSource audioSource;
    // Use this for initialization
  
    void Awake()
    {
        StartCoroutine("FinishLevel", timeFinishLevel);
       audioSource = GetComponent<AudioSource>();
    }
    IEnumerator FinishLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        audioSource.Play();
        yield return new WaitForSeconds(2f);
        ActionCharacter[] characters = FindObjectsOfType<ActionCharacter>();
        int scoreMax = 0;
        int playerMax = 0;
        for (int i = 0; i < characters.Length; i++)
        {
            int aux = Math.Max(scoreMax, characters[i].GetPoint());
            // Only a strictly higher score replaces the leader. With points 2, 5, 5 the winner is
            // index 1, and if nobody scored, index 0 wins.
            if (scoreMax != aux)
            {
                scoreMax = aux;
                playerMax = i;
            }
        }
        Text gameManagerText = GameObject.Find("ScoreText").GetComponent<Text>();
        Debug.Log(playerMax);
        if (characters.Length > 0)
            gameManagerText.text = "The winner is player" + characters[playerMax].GetComponent<ActionCharacterUserControl>().team;
        gameManagerText.enabled = true;
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(0);
    }
}
