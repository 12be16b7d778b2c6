/*
 * When an object tagged Player enters the trigger, checks the static count flags of TrafficLight,
 * TrafficLight1, TrafficLight2 and TrafficLight3 in that order, and judges only the first one that
 * is true. If that flag's red lamp is showing, 30 is taken from the TotalCoin value saved in
 * PlayerPrefs, the warning object is shown for two seconds and the flag is cleared. Otherwise 15
 * is added and the pic object is shown for two seconds, with the flag left set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrafficLightGroup : MonoBehaviour
{
    /// <summary>
    /// Each numbered group of lamps pairs with one flag: signal1 with TrafficLight, signal2 with
    /// TrafficLight1, and so on. Only the red lamps are read here.
    /// </summary>
    public GameObject signal1_red;
    public GameObject signal1_yellow;
    public GameObject signal1_green;

    public GameObject signal2_red;
    public GameObject signal2_yellow;
    public GameObject signal2_green;

    public GameObject signal3_red;
    public GameObject signal3_yellow;
    public GameObject signal3_green;

    public GameObject signal4_red;
    public GameObject signal4_yellow;
    public GameObject signal4_green;

    public static bool fail;

    /// <summary>
    /// pic is shown after a reward and text after a penalty, each by its own two-second coroutine.
    /// </summary>
    public GameObject pic;
    public GameObject text;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (TrafficLight.count == true)
            {
                // activeInHierarchy is false if a parent is inactive, so a red lamp under a hidden
                // parent counts as not red.
                if (signal1_red.activeInHierarchy == true)
                {
                    // PlayerPrefs.GetInt gives 0 for a missing key, so the total can go negative.
                    // For example, 100 becomes 70, and a first penalty with no saved key gives
                    // -30.
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin -= 30;
                    StartCoroutine(ShowWarning());
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    // Clearing the flag means later entries skip this light until the flag is set
                    // true again. The reward branch does not clear it, so each later entry is
                    // judged again.
                    TrafficLight.count = false;
                }
                else
                {
                    // For example, a saved total of 100 becomes 115.
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin += 15;
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);

                    StartCoroutine(Wait());
                }
            }
            else if (TrafficLight1.count == true)
            {
                if (signal2_red.activeInHierarchy == true)
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin -= 30;
                    StartCoroutine(ShowWarning());
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    TrafficLight1.count = false;
                }
                else
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin += 15;
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    StartCoroutine(Wait());
                }
            }
            else if (TrafficLight2.count == true)
            {
                if (signal3_red.activeInHierarchy == true)
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin -= 30;
                    StartCoroutine(ShowWarning());
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    TrafficLight2.count = false;
                }
                else
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin += 15;
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    StartCoroutine(Wait());
                }
            }
            else if (TrafficLight3.count == true)
            {
                if (signal4_red.activeInHierarchy == true)
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin -= 30;
                    StartCoroutine(ShowWarning());
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    TrafficLight3.count = false;
                }
                else
                {
                    int totalCoin = PlayerPrefs.GetInt("TotalCoin");
                    totalCoin += 15;
                    PlayerPrefs.SetInt("TotalCoin", totalCoin);
                    StartCoroutine(Wait());
                }
            }
            else
            {
                TrafficLight.count = false;
                TrafficLight1.count = false;
                TrafficLight2.count = false;
                TrafficLight3.count = false;
            }
        }
    }

    IEnumerator Wait()
    {
        pic.SetActive(true);
        yield return new WaitForSeconds(2);
        pic.SetActive(false);
    }

    /// <summary>
    /// If two warnings start less than two seconds apart, the first coroutine to finish hides the
    /// text while the second is still waiting.
    /// </summary>
    IEnumerator ShowWarning()
    {
        text.SetActive(true);
        yield return new WaitForSeconds(2);
        text.SetActive(false);
    }
}
