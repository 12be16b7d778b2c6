/*
 * Runs the bus shop. The static counter picks one of four buses, and Left and Right step it.
 * Function, called from Update, shows only that bus, its panel and the arrows that fit, and hides
 * the buy, price and lock objects of any bus whose B2, B3 or B4 preference is 1. Buy subtracts the
 * price from the "TotalCoin" preference, sets the matching flag and shows a success or failure
 * panel for two seconds. Back loads the "Main" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen bus survives scene loads during a session and starts at 1 only on
    /// first use.
    /// </summary>
    public static int counter = 1;
    public GameObject bus1;
    public GameObject panel1;


    public GameObject bus2;
    public GameObject panel2;
    public GameObject bus3;
    public GameObject panel3;
    public GameObject bus4;
    public GameObject panel4;

    public GameObject left;
    public GameObject right;

    public GameObject purchsepanel;
    public GameObject failpanel;

    public GameObject buy2;
    public GameObject price2;
    public GameObject buy3;
    public GameObject price3;
    public GameObject buy4;
    public GameObject price4;
    public GameObject nxtlock2;
    public GameObject nxtlock3;
    public GameObject nxtlock4;

    int temp;
    int cash;
    public Text cashtxt;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Function();

    }

    public void Left()
    {
        // The range test looks at the value before the change, so 1 steps to 0; Function hides the
        // left object at 1 and the right object at 4.
        if (counter >= 1 && counter <= 4)
            counter--;


    }
    public void Right()
    {

        if (counter >= 1 && counter <= 4)
            counter++;

    }
    /// <summary>
    /// Called every frame. It shows only the selected bus and its panel, and reads the balance
    /// under "TotalCoin".
    /// </summary>
    public void Function()
    {
        // Read fresh every frame, so a balance changed by Buy shows on the next frame; a missing
        // key reads as 0.
        cash = PlayerPrefs.GetInt("TotalCoin");
        cashtxt.text = "" + cash;


        // Each branch sets all four bus and panel pairs, so exactly one pair is visible for
        // counter values 1 to 4.
        if (counter == 1)
        {


            bus1.SetActive(true);
            panel1.SetActive(true);

            bus2.SetActive(false);
            panel2.SetActive(false);

            bus3.SetActive(false);
            panel3.SetActive(false);

            bus4.SetActive(false);
            panel4.SetActive(false);

            left.SetActive(false);
            right.SetActive(true);
        }
        if (counter == 2)
        {


            bus1.SetActive(false);
            panel1.SetActive(false);

            bus2.SetActive(true);
            panel2.SetActive(true);

            bus3.SetActive(false);
            panel3.SetActive(false);

            bus4.SetActive(false);
            panel4.SetActive(false);

            left.SetActive(true);
            right.SetActive(true);

            // Only hides these objects; no branch shows them again, so an owned bus keeps them
            // hidden while the scene stays loaded.
            if (PlayerPrefs.GetInt("B2") == 1)
            {
                buy2.SetActive(false);
                price2.SetActive(false);
                nxtlock2.SetActive(false);
            }

        }
        if (counter == 3)
        {

            bus1.SetActive(false);
            panel1.SetActive(false);

            bus2.SetActive(false);
            panel2.SetActive(false);

            bus3.SetActive(true);
            panel3.SetActive(true);

            bus4.SetActive(false);
            panel4.SetActive(false);

            left.SetActive(true);
            right.SetActive(true);
            if (PlayerPrefs.GetInt("B3") == 1)
            {

                buy3.SetActive(false);
                price3.SetActive(false);
                nxtlock3.SetActive(false);
            }
        }

        if (counter == 4)
        {

            bus1.SetActive(false);
            panel1.SetActive(false);

            bus2.SetActive(false);
            panel2.SetActive(false);

            bus3.SetActive(false);
            panel3.SetActive(false);

            bus4.SetActive(true);
            panel4.SetActive(true);

            left.SetActive(true);
            right.SetActive(false);
            if (PlayerPrefs.GetInt("B4") == 1)
            {

                buy4.SetActive(false);
                price4.SetActive(false);
                nxtlock4.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Prices are 1000, 2000 and 3000, and the balance must reach the price: exactly 1000 buys
    /// bus 2 and leaves 0, while 1500 leaves 500. Bus 1 cannot be bought.
    /// </summary>
    public void Buy()
    {

        if (counter == 2)
        {

            // Reads the stored balance, not the cash field, so the check uses the value saved at
            // the moment of the tap.
            temp = PlayerPrefs.GetInt("TotalCoin");
            if (temp >= 1000)
            {

                temp = temp - 1000;
                PlayerPrefs.SetInt("TotalCoin", temp);
                // Setting B2 to 1 is what makes Function hide the buy, price and lock objects for
                // bus 2.
                PlayerPrefs.SetInt("B2", 1);
                StartCoroutine(PurchaseSuccess());
            }
            else
            {
                StartCoroutine(PurchaseFailed());
            }
        }
        if (counter == 3)
        {

            temp = PlayerPrefs.GetInt("TotalCoin");
            if (temp >= 2000)
            {

                temp = temp - 2000;
                PlayerPrefs.SetInt("TotalCoin", temp);
                PlayerPrefs.SetInt("B3", 1);
                StartCoroutine(PurchaseSuccess());
            }
            else
            {
                StartCoroutine(PurchaseFailed());
            }
        }
        if (counter == 4)
        {

            temp = PlayerPrefs.GetInt("TotalCoin");
            if (temp >= 3000)
            {

                temp = temp - 3000;
                PlayerPrefs.SetInt("TotalCoin", temp);
                PlayerPrefs.SetInt("B4", 1);
                StartCoroutine(PurchaseSuccess());
            }
            else
            {
                StartCoroutine(PurchaseFailed());
            }
        }

    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the panel stays up two seconds at normal speed.
    /// </summary>
    IEnumerator PurchaseSuccess()
    {
        purchsepanel.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        purchsepanel.SetActive(false);
    }
    IEnumerator PurchaseFailed()
    {
        failpanel.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        failpanel.SetActive(false);
    }
    public void Back()
    {
        // counter keeps its value, so the shop opens on the last bus viewed when loaded again.
        SceneManager.LoadScene("Main");

    }

    public void Next()
    {

    }

}
