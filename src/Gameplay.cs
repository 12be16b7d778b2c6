/*
 * Runs one level of a driving game. Start reads the static Levels.Counter to pick that level's
 * intro camera, level object, spawn pose and countdown length, then starts the countdown and
 * fuel-drain coroutines. Update polls static flags set by other classes: Drop_passenger.drop
 * signals completion, while TrafficLightGroup.fail and the local TimeOver signal failure. It opens
 * the matching panel and, on completion, awards coins and writes the unlock key. Coins, sound and
 * control mode persist in PlayerPrefs, shared with the level menu. Panels freeze play by dropping
 * Time.timeScale near zero, and the button handlers reload or leave the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Intro cameras, one per level. Start enables the one matching Levels.Counter (cam for level 1
    /// up to cam9 for level 10), and Wait turns all of them off after two seconds.
    /// </summary>
    public GameObject cam;
    public GameObject cam1;
    public GameObject cam2;
    public GameObject cam3;
    public GameObject cam4;
    public GameObject cam5;
    public GameObject cam6;
    public GameObject cam7;
    public GameObject cam8;
    public GameObject cam9;

    public GameObject img;

    public GameObject rcc_canvas;
    public GameObject horn;
    public GameObject canvas;

    public GameObject soundOn;
    public GameObject soundOff;

    public GameObject CompPanel;
    public GameObject FailPanel;
    public GameObject PausePanel;

    public GameObject img_stering;
    public GameObject img_button;
    public GameObject img_tilt;

    /// <summary>
    /// Level content roots. Start activates only the one whose number equals Levels.Counter.
    /// </summary>
    public GameObject lvl1;
    public GameObject lvl2;
    public GameObject lvl3;
    public GameObject lvl4;
    public GameObject lvl5;
    public GameObject lvl6;
    public GameObject lvl7;
    public GameObject lvl8;
    public GameObject lvl9;
    public GameObject lvl10;

    GameObject player;
    public GameObject enviorment;

    /// <summary>
    /// Views that Camera cycles through, with a fourth state in which all three are off.
    /// </summary>
    public GameObject cam_car;
    public GameObject cam_car1;
    public GameObject cam_car2;

    public GameObject lowfuelbutton;

    public GameObject nextButton;

    /// <summary>
    /// Countdown length in seconds for the chosen level. Start sets it and hands it to
    /// LevelTimeDisplay; it stays 0 if Counter is outside 1 to 10.
    /// </summary>
    int timer;
    int camIndex = 0;

    public Text TimeDisplay;
    public Text coin;
    /// <summary>
    /// Set only by LevelTimeDisplay when the countdown ends. Update reads it every frame but does
    /// not reset it there, unlike TrafficLightGroup.fail.
    /// </summary>
    private bool TimeOver = false;

    public AudioSource Sound;
    /// <summary>
    /// Main fuel gauge. FuelLess drains its fillAmount and FuelButton tops it up.
    /// </summary>
    public Image pic;

    /// <summary>
    /// Reserve gauge, shown only once the main gauge drops below 0.1. When its fillAmount reaches 0
    /// the level fails.
    /// </summary>
    public Image lowfuel;
    public AudioClip click;
    /// <summary>
    /// Found by name in Awake. Every button handler plays click through its AudioSource, so a scene
    /// object named Click must exist.
    /// </summary>
    GameObject audioSource;

    /// <summary>
    /// Set true by Pause and false by Start and Resume; this class only writes it.
    /// </summary>
    public bool c_check = false;

    /// <summary>
    /// Allows one ad per scene load. Whichever of completion or Fail comes first shows its ad and
    /// clears this flag, so the other path skips its ad.
    /// </summary>
    bool adBool;
    private bool failbool = true;

    /// <summary>
    /// Assigned in Awake, so other scripts can reach this scene's instance through Instance from
    /// their own Start onwards.
    /// </summary>
    private static Gameplay instance;
    public static Gameplay Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        instance = this;
        enviorment.SetActive(true);

        adBool = true;
        audioSource = GameObject.Find("Click");
        // The sound key defaults to 1, so with nothing stored the music plays. A value of 0 means
        // muted and shows the off icon.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            Sound.Stop();
        }
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            Sound.Play();
        }

        // The reserve gauge stays hidden until FuelLess sees the main gauge below 0.1.
        lowfuel.GetComponent<Image>().enabled = false;

    }

    void Start()
    {
        c_check = false;
        // Restores normal time. The result and pause panels leave the global timeScale at 0.0001,
        // and that value carries across scene loads.
        Time.timeScale = 1;

        // The Player-tagged object must exist when Start runs, because every level branch below
        // moves it.
        player = GameObject.FindGameObjectWithTag("Player");

        // Stering, Button and Tilt write the Control key. An unset or other value leaves the
        // RCC_Settings steering flags as they were.
        if (PlayerPrefs.GetString("Control") == "Steer")
        {
            RCC_Settings.instance.useAccelerometerForSteering = false;
            RCC_Settings.instance.useSteeringWheelForSteering = true;
        }

        if (PlayerPrefs.GetString("Control") == "Button")
        {
            RCC_Settings.instance.useAccelerometerForSteering = false;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
        }

        if (PlayerPrefs.GetString("Control") == "Tilt")
        {
            RCC_Settings.instance.useAccelerometerForSteering = true;
            RCC_Settings.instance.useSteeringWheelForSteering = false;
        }
        // Fuel drain starts at once, during the two-second intro as well.
        StartCoroutine(FuelLess());

        // Each branch shows that level's intro camera and hides both HUD canvases until Wait
        // restores them. It then places the player and sets the countdown; for example, Counter 1
        // spawns facing yaw -90 with 190 seconds.
        if (Levels.Counter == 1)
        {
            cam.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl1.SetActive(true);
            player.transform.position = new Vector3(32.2f, 3.68f, -116.58f);
            player.transform.rotation = Quaternion.Euler(0, -90, 0);
            timer = 190;
        }

        if (Levels.Counter == 2)
        {
            cam1.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl2.SetActive(true);
            player.transform.position = new Vector3(-282.9f, 3.68f, -59.1f);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            timer = 150;
        }

        if (Levels.Counter == 3)
        {
            cam2.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl3.SetActive(true);
            player.transform.position = new Vector3(-838.13f, 3.68f, -287.5f);
            player.transform.rotation = Quaternion.Euler(0, 90, 0);
            timer = 160;
        }

        if (Levels.Counter == 4)
        {
            cam3.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl4.SetActive(true);
            player.transform.position = new Vector3(-215.08f, 3.85f, -331.96f);
            player.transform.rotation = Quaternion.Euler(0, 0, 0);
            timer = 300;
        }

        if (Levels.Counter == 5)
        {
            cam4.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl5.SetActive(true);
            player.transform.position = new Vector3(-854.7f, 3.85f, -257.64f);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            timer = 260;
        }

        if (Levels.Counter == 6)
        {
            cam5.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl6.SetActive(true);
            player.transform.position = new Vector3(-673.64f, 3.85f, -378.26f);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            timer = 250;
        }

        if (Levels.Counter == 7)
        {
            cam6.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl7.SetActive(true);
            player.transform.position = new Vector3(-1078.05f, 3.85f, -647.81f);
            player.transform.rotation = Quaternion.Euler(0, 90, 0);
            timer = 220;

        }

        if (Levels.Counter == 8)
        {
            cam7.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl8.SetActive(true);
            player.transform.position = new Vector3(-269f, 3.85f, -687.82f);
            player.transform.rotation = Quaternion.Euler(0, 0, 0);
            timer = 240;
        }

        if (Levels.Counter == 9)
        {
            cam8.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl9.SetActive(true);
            player.transform.position = new Vector3(12.5f, 3.85f, -108.33f);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            timer = 261;
        }

        if (Levels.Counter == 10)
        {
            cam9.SetActive(true);
            rcc_canvas.SetActive(false);
            canvas.SetActive(false);
            StartCoroutine(Wait());
            lvl10.SetActive(true);
            player.transform.position = new Vector3(-1068.8f, 3.85f, -315.8f);
            player.transform.rotation = Quaternion.Euler(0, 180, 0);
            timer = 219;
        }

        // With timer 0 (Counter outside 1 to 10) the coroutine skips its loop and sets TimeOver
        // during this call, so the first Update fails the level.
        StartCoroutine(LevelTimeDisplay(timer));

        // AdsManager may be absent, so each ad call is guarded. Entering play swaps the large
        // bottom banners for a small top-left one.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
            AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();
            AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
        }
    }

    void Update()
    {
        // Refreshes the coin label every frame from PlayerPrefs, so spending in FuelButton and the
        // reward below show immediately.
        coin.text = PlayerPrefs.GetInt("TotalCoin").ToString();
        // Drop_passenger.drop is a static completion flag set elsewhere. Clearing it here makes
        // the reward and unlock run once per completion.
        if (Drop_passenger.drop == true)
        {

            CompPanel.SetActive(true);
            rcc_canvas.SetActive(false);
            Drop_passenger.drop = false;
            int total_coin_add = PlayerPrefs.GetInt("TotalCoin");
            // Each completion adds 100 coins, replays of an already completed level included.
            total_coin_add = total_coin_add + 100;
            PlayerPrefs.SetInt("TotalCoin", total_coin_add);
            // Writing lvlN = 1 unlocks level N+1, because Levels.Start then hides lock N+1. Level
            // 10 has no successor, so it hides the Next button instead.
            if (Levels.Counter == 1)
            {
                PlayerPrefs.SetInt("lvl1", 1);
            }
            if (Levels.Counter == 2)
            {
                PlayerPrefs.SetInt("lvl2", 1);
            }
            if (Levels.Counter == 3)
            {
                PlayerPrefs.SetInt("lvl3", 1);
            }
            if (Levels.Counter == 4)
            {
                PlayerPrefs.SetInt("lvl4", 1);
            }
            if (Levels.Counter == 5)
            {
                PlayerPrefs.SetInt("lvl5", 1);
            }
            if (Levels.Counter == 6)
            {
                PlayerPrefs.SetInt("lvl6", 1);
            }
            if (Levels.Counter == 7)
            {
                PlayerPrefs.SetInt("lvl7", 1);
            }
            if (Levels.Counter == 8)
            {
                PlayerPrefs.SetInt("lvl8", 1);
            }
            if (Levels.Counter == 9)
            {
                PlayerPrefs.SetInt("lvl9", 1);
            }
            if (Levels.Counter == 10)
            {
                nextButton.SetActive(false);
            }
            if (adBool && AdsManager.Instance)
            {
                AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
                AdsManager.Instance.ShowAdmobSmallBannerTopRight();
                adBool = false;
            }
            // Using 0.0001 instead of 0 slows scaled time almost to a stop. The countdown and fuel
            // coroutines wait in scaled seconds, so they effectively halt behind the panel.
            Time.timeScale = 0.0001f;
        }
        // Fail runs when the countdown ends or when the static TrafficLightGroup.fail flag is set.
        // That flag is cleared here, while TimeOver is left set.
        if (TimeOver == true || TrafficLightGroup.fail == true)
        {
            Fail();
            failbool = false;
            TrafficLightGroup.fail = false;
        }
    }

    /// <summary>
    /// Ends the level intro. After two scaled seconds it disables every intro camera, not only the
    /// active one, and brings back the HUD canvases hidden in Start.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
        cam.SetActive(false);
        cam1.SetActive(false);
        cam2.SetActive(false);
        cam3.SetActive(false);
        cam4.SetActive(false);
        cam5.SetActive(false);
        cam6.SetActive(false);
        cam7.SetActive(false);
        cam8.SetActive(false);
        cam9.SetActive(false);
        rcc_canvas.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>
    /// Freezes play with the same near-zero timeScale as the result panels; Resume undoes each
    /// step.
    /// </summary>
    public void Pause()
    {
        c_check = true;
        PausePanel.SetActive(true);
        rcc_canvas.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
            AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        }
        Time.timeScale = 0.0001f;
    }

    public void Resume()
    {
        c_check = false;
        Time.timeScale = 1;
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        rcc_canvas.SetActive(true);
        PausePanel.SetActive(false);
        if (AdsManager.Instance)
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
    }

    /// <summary>
    /// Counter is static, so it survives the reload and Start then sets up the next level. Past 10
    /// nothing reloads, though completing level 10 already hides this button.
    /// </summary>
    public void Next()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Levels.Counter++;
        if (Levels.Counter <= 10)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        if (AdsManager.Instance)
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
    }

    /// <summary>
    /// Reloading the active scene replays the same level because Levels.Counter is unchanged.
    /// LoadScene takes effect after this frame, so the banner call below still runs.
    /// </summary>
    public void Restar()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (AdsManager.Instance)
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
    }

    /// <summary>
    /// Loads the scene at build index 0 and hides both small banners on the way out.
    /// </summary>
    public void Home()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        SceneManager.LoadScene(0);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
        }
    }

    public void rate()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citybusgame");
    }

    /// <summary>
    /// Stering, Button and Tilt each store the control mode that Start reads, apply the matching
    /// RCC_Settings flags at once, and highlight only their own icon.
    /// </summary>
    public void Stering()
    {
        PlayerPrefs.SetString("Control", "Steer");
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        img_stering.SetActive(true);
        img_button.SetActive(false);
        img_tilt.SetActive(false);

    }

    public void Button()
    {
        PlayerPrefs.SetString("Control", "Button");
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        img_button.SetActive(true);
        img_tilt.SetActive(false);
        img_stering.SetActive(false);

    }

    public void Tilt()
    {
        PlayerPrefs.SetString("Control", "Tilt");
        RCC_Settings.instance.useAccelerometerForSteering = true;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        img_button.SetActive(false);
        img_tilt.SetActive(true);
        img_stering.SetActive(false);

    }

    /// <summary>
    /// Counts down one scaled second per step and writes mm:ss with a leading 0 on the minute. The
    /// minute starts at time/60 and drops whenever the remaining seconds roll over to x:59. For 190
    /// the minute starts at 3 and the first step shows 03:09; at 179 the minute becomes 2, showing
    /// 02:59.
    /// </summary>
    public IEnumerator LevelTimeDisplay(int time)
    {

        int minute = time / 60;
        while (time > 0)
        {
            time--;
            // A remainder of 59 means a new minute just began; for example, going from 120 to 119
            // shows 01:59.
            if (time % 60 == 59)
            {
                minute--;
            }
            if (time >= 60)
            {
                // time - time/60*60 gives the seconds within the current minute. Values 0 to 9 get
                // a padding 0.
                if (time - (time / 60 * 60) > 9)
                {
                    TimeDisplay.text = "0" + minute + ":" + (time - (time / 60 * 60)).ToString();
                }
                else
                {
                    TimeDisplay.text = "0" + minute + ":0" + (time - (time / 60 * 60)).ToString();
                }

            }
            else if (time > 9)
                TimeDisplay.text = "0" + minute + ":" + time.ToString();
            else
                TimeDisplay.text = "0" + minute + ":0" + time.ToString();

            yield return new WaitForSeconds(1.0f);
        }

        // Reached after the last second. Setting TimeOver hands the failure to Update.
        TimeDisplay.text = "00:00";
        TimeOver = true;

    }

    /// <summary>
    /// Horn_dn activates the horn object and Horn_Up deactivates it.
    /// </summary>
    public void Horn_dn()
    {
        horn.SetActive(true);
    }

    public void Horn_Up()
    {
        horn.SetActive(false);
    }

    /// <summary>
    /// Steps camIndex 0 to 1 to 2 to 3 and back to 0. This enables cam_car, cam_car1 and cam_car2
    /// in turn, then a state with all three off.
    /// </summary>
    public void Camera()
    {
        if (camIndex == 0)
        {
            cam_car.SetActive(true);
            cam_car1.SetActive(false);
            cam_car2.SetActive(false);
            camIndex = 1;
        }
        else if (camIndex == 1)
        {
            cam_car.SetActive(false);
            cam_car1.SetActive(true);
            cam_car2.SetActive(false);
            camIndex = 2;
        }
        else if (camIndex == 2)
        {
            cam_car.SetActive(false);
            cam_car1.SetActive(false);
            cam_car2.SetActive(true);
            camIndex = 3;
        }
        else if (camIndex == 3)
        {
            cam_car.SetActive(false);
            cam_car1.SetActive(false);
            cam_car2.SetActive(false);
            camIndex = 0;
        }
    }

    /// <summary>
    /// Costs 30 coins; with fewer coins it does nothing. fillAmount is clamped to 0..1, so a main
    /// gauge at 0.08 becomes 0.98 and a fuller one caps at 1. Lifting the main gauge above 0.1
    /// returns FuelLess to its normal branch on its next step.
    /// </summary>
    public void FuelButton()
    {
        if (PlayerPrefs.GetInt("TotalCoin") >= 30)
        {
            int total_coin_minus = PlayerPrefs.GetInt("TotalCoin");
            total_coin_minus = total_coin_minus - 30;
            PlayerPrefs.SetInt("TotalCoin", total_coin_minus);
            pic.fillAmount = pic.fillAmount + 0.9f;
            lowfuel.fillAmount = lowfuel.fillAmount + 0.9f;
            lowfuel.GetComponent<Image>().enabled = false;
            lowfuelbutton.SetActive(false);
        }


    }

    /// <summary>
    /// Shared by the countdown, the traffic flag and the fuel path. The ad shows only if completion
    /// has not already cleared adBool.
    /// </summary>
    void Fail()
    {
        FailPanel.SetActive(true);
        rcc_canvas.SetActive(false);
        if (adBool)
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowLevelFailedAds();
                AdsManager.Instance.ShowAdmobSmallBannerTopRight();
            }
            adBool = false;
        }
        Time.timeScale = 0.0001f;
    }

    /// <summary>
    /// Each run waits 0.05 scaled seconds, drains the main gauge by 0.0005 and starts a fresh copy
    /// of itself. That is about 0.01 per second, so the gauge goes from 1 to below 0.1 in about 90
    /// seconds. Below 0.1 the reserve gauge appears and loses 0.005 per step, ten times the main
    /// rate.
    /// </summary>
    IEnumerator FuelLess()
    {
        yield return new WaitForSeconds(0.05f);
        pic.fillAmount = pic.fillAmount - 0.0005f;
        if (pic.fillAmount < 0.1)
        {
            lowfuel.GetComponent<Image>().enabled = true;
            lowfuelbutton.SetActive(true);
            lowfuel.fillAmount = lowfuel.fillAmount - 0.005f;
            // Once the reserve is empty no new copy is started, so the drain stops. Fail follows
            // one scaled second later through Invoke.
            if (lowfuel.fillAmount <= 0)
            {
                Invoke("Fail", 1.0f);
            }
            else
            {
                StopCoroutine(FuelLess());
                StartCoroutine(FuelLess());
            }
        }
        else
        {
            StartCoroutine(FuelLess());
        }
    }

    /// <summary>
    /// Sound_On mutes: it stores 0 under sound, swaps to the off icon and stops the music;
    /// Sound_Off does the reverse. Awake applies the stored value on the next load.
    /// </summary>
    public void Sound_On()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        soundOn.SetActive(false);
        soundOff.SetActive(true);
        PlayerPrefs.SetInt("sound", 0);
        Sound.Stop();
    }

    public void Sound_Off()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        soundOn.SetActive(true);
        soundOff.SetActive(false);
        Sound.Play();
        PlayerPrefs.SetInt("sound", 1);
    }

    /// <summary>
    /// These handlers open store pages for other games and play no click sound.
    /// </summary>
    public void Add_Construction()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bridgegame");
    }

    public void Add_Stunt()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntgame");
    }

    public void Add_Bike()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikegame");
    }

}
