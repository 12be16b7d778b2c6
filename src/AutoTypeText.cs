/*
 * Copies the attached Text's content, clears the label and retypes it through a coroutine, one
 * character every letterPause seconds, with an optional click sound per letter; disabling restores
 * the full text at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoTypeText : MonoBehaviour
{
    public AudioClip sound;

    string word;
    public float letterPause = 0.2f;

    public bool music = true;

    public void OnEnable()
    {
        word = GetComponent<Text>().text;
        GetComponent<Text>().text = string.Empty;
        StartCoroutine(TypeText());
    }

    public void OnDisable()
    {
        GetComponent<Text>().text = word;
    }

    IEnumerator TypeText()
    {
        // With music false nothing is typed, so the label stays empty until disabled.
        if (music)
        {
            foreach (char letter in word.ToCharArray())
            {
                GetComponent<Text>().text += letter;
                // GetInt returns 0 for a missing "Music" key, so the sound plays by default
                // whenever a clip is assigned.
                if (PlayerPrefs.GetInt("Music") == 0 && sound)
                {
                    GetComponent<AudioSource>().PlayOneShot(sound);
                }
                yield return new WaitForSeconds(letterPause);
            }
        }

    }
}
