/*
 * Drives the level-select menu. Start restores music from the sound key and hides each lock whose
 * previous level has its lvlN key set to 1 by Gameplay. Each level button stores its number in the
 * static Counter, which Gameplay.Start reads after the scene change. The button then shows the
 * loading panel and runs Wait, which loads the Gameplay scene after one second and swaps ad
 * banners. Level 1 first shows an instruction panel, and Ok continues to the same loading path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour
{
    public GameObject lvl_panel;
    public GameObject loading;
    public GameObject instruction;

    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;
    public GameObject lock9;
    public GameObject lock10;

    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject text5;
    public GameObject text6;
    public GameObject text7;
    public GameObject text8;
    public GameObject text9;
    public GameObject text10;

    /// <summary>
    /// Static so it survives scene loads. Gameplay.Next increments it, and Gameplay.Start treats
    /// values 1 to 10 as levels.
    /// </summary>
    public static int Counter;

    public AudioSource Sound;
    public AudioClip click;
    /// <summary>
    /// Looked up by name in Start; every button handler uses it to play click.
    /// </summary>
    GameObject audioSource;

    private static Levels instance;

    public static Levels Instance
    {
        get
        {
            return instance;
        }
    }
    void Start()
    {
        // Resets timeScale, since Gameplay panels leave it near zero and the value carries across
        // scene loads. Wait's one-second delay uses scaled time, so it would otherwise barely
        // advance.
        Time.timeScale = 1;
        instance = this;
        audioSource = GameObject.Find("Click");
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {

            Sound.Stop();
        }
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {

            Sound.Play();
        }
        // Lock N+1 opens once level N is completed, and level 1 has no lock. A missing key reads
        // as 0, so the lock stays shown.
        if (PlayerPrefs.GetInt("lvl1") == 1)
        {
            lock2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl2") == 1)
        {
            lock3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl3") == 1)
        {
            lock4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl4") == 1)
        {
            lock5.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl5") == 1)
        {
            lock6.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl6") == 1)
        {
            lock7.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl7") == 1)
        {
            lock8.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl8") == 1)
        {
            lock9.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl9") == 1)
        {
            lock10.SetActive(false);
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
            AdsManager.Instance.ShowAdmobSmallBannerTopRight();
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Unlike the other levels, level 1 shows the instruction panel and its text instead of
    /// loading; Ok then loads.
    /// </summary>
    public void Lvl1()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 1;
        instruction.SetActive(true);
        text1.SetActive(true);
        lvl_panel.SetActive(false);
    }

    /// <summary>
    /// Lvl2 through Lvl10 differ only in the Counter value they store before loading.
    /// </summary>
    public void Lvl2()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 2;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl3()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 3;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl4()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 4;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl5()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 5;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl6()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 6;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl7()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 7;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl8()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 8;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl9()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 9;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    public void Lvl10()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Counter = 10;
        loading.SetActive(true);
        StartCoroutine(Wait());
    }

    /// <summary>
    /// The one-second delay lets the loading panel show. LoadScene takes effect after this frame,
    /// so the banner swap below still runs, leaving the large bottom banners that Gameplay.Start
    /// later hides.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Gameplay");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
            AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft();
            AdsManager.Instance.ShowAdmobLargeBannerAtBottomRight();
        }
    }

    /// <summary>
    /// Returns to the Main scene and hides both small banners that Start showed.
    /// </summary>
    public void Back()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        SceneManager.LoadScene("Main");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.BackPress1();
            AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
            AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
        }
    }

    /// <summary>
    /// Continues from the level 1 instruction panel into the same loading path the other levels
    /// use, with Counter already set by Lvl1.
    /// </summary>
    public void Ok()
    {
        loading.SetActive(true);
        instruction.SetActive(false);
        StartCoroutine(Wait());
    }
    public void Add_Car()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkinggame");
    }
}
