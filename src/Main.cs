/*
 * Drives the main menu. Awake turns on the station object, and Start restores the music state from
 * the "sound" preference, writes "Steer" under "Control" and hides two banners when an AdsManager
 * instance exists. Update then copies the stored coin total into the label every frame. The public
 * methods are UI handlers: most play the click clip through the object named "Click", then swap
 * which panel is active, load the "Levels" scene, open a store page, quit, or save a control
 * scheme. Start fills instance and audioSource, so the handlers rely on it having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour

{
    public GameObject exit_panel;
	public GameObject main_panel; 
	public GameObject img_stering;
     public GameObject img_button;
    public GameObject img_tilt;

	public GameObject setting_panel;
	public GameObject Store_panel;

    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject station;
    public static int count;
    public AudioSource Sound;
    public AudioClip click;
    /// <summary>
    /// Looked up by name once in Start; each handler calls GetComponent on it to play the click.
    /// </summary>
    private GameObject audioSource;
    public Text coin;
	/// <summary>
	/// Assigned in Start, not Awake, so Instance returns null to any caller that runs before this
	/// object's Start.
	/// </summary>
	private static Main instance;
    
    public static Main Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        station.SetActive(true);
    }
    void Start()
    {
        // Resets the global time scale to normal speed, since a scene left with it at 0 would
        // otherwise freeze timed waits and physics in the menu.
        Time.timeScale = 1;
        instance = this;
        audioSource = GameObject.Find("Click");
        // A missing "sound" key reads as 1, so a first launch shows the on button and plays music;
        // only the values 0 and 1 are handled.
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

        // Runs on every menu load, so a scheme chosen with Stering, Button or Tilt holds only
        // until the menu is loaded again.
        PlayerPrefs.SetString("Control", "Steer");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
            AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetInt without a default returns 0 when "TotalCoin" has never been saved.
        coin.text = PlayerPrefs.GetInt("TotalCoin").ToString();
    }
    public void Play()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        SceneManager.LoadScene("Levels");
    }
    public void Rate()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citybus");
    }
    public void More()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }
    public void Exit()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        exit_panel.SetActive(true);
        main_panel.SetActive(false);

        if (AdsManager.Instance)
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Quit);
    }
    public void No()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        exit_panel.SetActive(false);
        main_panel.SetActive(true);
    }
    public void Yes()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Application.Quit();
    }
    public void Setting()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        setting_panel.SetActive(true);
        main_panel.SetActive(false);

    }
    public void Store()
	{
		audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Store_panel.SetActive (true);
		main_panel.SetActive (false);

    }
    public void Reward()
    {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.Vunglerewarded();
        }
    }
    public void Info()
	{
		audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        
	}
	/// <summary>
	/// Stering, Button and Tilt each show only their own highlight image and save the matching
	/// string under "Control".
	/// </summary>
	public void Stering()
	{
		audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        img_stering.SetActive(true);
        img_button.SetActive(false);
        img_tilt.SetActive(false);
        PlayerPrefs.SetString("Control" , "Steer");
	}
   public void Button()
   {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        img_button.SetActive(true);
        img_tilt.SetActive(false);
        img_stering.SetActive(false);
        PlayerPrefs.SetString("Control" , "Button");
   }
   public void Tilt()
   {
        audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        img_button.SetActive(false);
        img_tilt.SetActive(true);
        img_stering.SetActive(false);
        PlayerPrefs.SetString("Control" , "Tilt");
   }
	public void Back_Setting_Main()
	{
		audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        setting_panel.SetActive (false);
		main_panel.SetActive (true);

        // Both back handlers return to the main panel and notify AdsManager only when an instance
        // exists.
        if (AdsManager.Instance)
            AdsManager.Instance.BackPress1();
    }
	public void Back_Store_Main()
	{
		audioSource.GetComponent<AudioSource>().PlayOneShot(click);
        Store_panel.SetActive (false);
		main_panel.SetActive (true);

        if (AdsManager.Instance)
            AdsManager.Instance.BackPress1();
    }

    /// <summary>
    /// Handler for the on indicator: tapping it turns music off, swaps to the off indicator and
    /// saves 0, which Start reads back on the next menu load.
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
    public void Add_Construction()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.construction");
    }
    public void Privacy_Policy()
    {
        Application.OpenURL("http://studio.example/2018/09/privacy-policy-guideline.html");
    }
}
