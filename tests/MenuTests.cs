/*
 * Checks the main menu scene and the bus store through click and pref commands. It covers the
 * sound and control choices saved in PlayerPrefs, the quit and settings panels, the links the
 * buttons open, and buying buses with the saved coin total. Store tests move between buses with
 * Left and Right before Buy, so the bus bought depends on how many Right clicks come first.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu and the bus store.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// A fresh start has sound on. Going to level select and back loads the menu again, which reads
    /// sound 0 and turns the music off. It also sets the control back to Steer whatever was saved,
    /// removes the banner shown here, and shows the saved coin total.
    /// </summary>
    [Fact]
    public void MenuStartFollowsTheSavedSoundAndResetsControl()
    {
        Assert.True(Shown("soundOn"));
        Assert.True(Part<AudioSource>("Sound").isPlaying);
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetString("Control", "Tilt");
        AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft();
        Do("click Main.Play", "click Levels.Back", "pref TotalCoin 250");
        Assert.True(Shown("soundOff"));
        Assert.False(Shown("soundOn"));
        Assert.False(Part<AudioSource>("Sound").isPlaying);
        Assert.Equal("Steer", PlayerPrefs.GetString("Control"));
        Assert.Empty(AdsManager.Instance.banners);
        Assert.Equal("250", Text("coin"));
    }

    [Fact]
    public void PlayLoadsLevels()
    {
        Assert.Contains("scene Levels loaded", Do("click Main.Play"));
    }

    /// <summary>
    /// Five links in the menu and level select and four in gameplay open nine addresses in all; one
    /// is the game's own store page.
    /// </summary>
    [Fact]
    public void LinksOpenTheirAddresses()
    {
        string said = Do("click Main.Rate", "click Main.More", "click Main.Add_Construction", "click Main.Privacy_Policy", "click Main.Play", "click Levels.Add_Car");
        Level(2);
        said += Do("click Gameplay.rate", "click Gameplay.Add_Construction", "click Gameplay.Add_Stunt", "click Gameplay.Add_Bike");
        Assert.Equal(9, Application.openedURLs.Count);
        Assert.Contains("opened https://play.google.com/store/apps/details?id=com.example.parkinggame", said);
    }

    /// <summary>
    /// Exit swaps the main panel for the quit panel and asks for the Quit ad; No swaps them back,
    /// and Yes quits.
    /// </summary>
    [Fact]
    public void QuitDialog()
    {
        Do("click Main.Exit");
        Assert.True(Shown("exit_panel"));
        Assert.False(Shown("main_panel"));
        Assert.Equal("Quit", AdsManager.Instance.lastAd);
        Do("click Main.No");
        Assert.False(Shown("exit_panel"));
        Assert.True(Shown("main_panel"));
        Assert.Contains("the game quits", Do("click Main.Exit", "click Main.Yes"));
    }

    /// <summary>
    /// Each control button in settings saves Tilt, Button or Steer and shows only its own picture.
    /// The last choice stays shown after going back to the main panel.
    /// </summary>
    [Fact]
    public void SettingsPanelKeepsOneControlChoice()
    {
        Do("click Main.Setting", "click Main.Tilt");
        Assert.True(Shown("setting_panel"));
        Assert.True(Shown("img_tilt"));
        Assert.False(Shown("img_stering") || Shown("img_button"));
        Assert.Equal("Tilt", PlayerPrefs.GetString("Control"));
        Do("click Main.Button");
        Assert.Equal("Button", PlayerPrefs.GetString("Control"));
        Assert.False(Shown("img_tilt"));
        Do("click Main.Stering", "click Main.Back_Setting_Main");
        Assert.Equal("Steer", PlayerPrefs.GetString("Control"));
        Assert.True(Shown("img_stering"));
        Assert.False(Shown("setting_panel"));
        Assert.True(Shown("main_panel"));
    }

    /// <summary>
    /// Sound off is saved as 0 and still holds in the level-select scene. Back in the menu,
    /// Sound_Off turns the music on and saves 1.
    /// </summary>
    [Fact]
    public void SoundChoiceHoldsInEveryScene()
    {
        Do("click Main.Sound_On");
        Assert.True(Shown("soundOff"));
        Assert.False(Part<AudioSource>("Sound").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Do("click Main.Play");
        Assert.False(Part<AudioSource>("Sound").isPlaying);
        Do("click Levels.Back", "click Main.Sound_Off");
        Assert.True(Part<AudioSource>("Sound").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    /// <summary>
    /// Info plays the click sound once; the store's back button returns to the main panel.
    /// </summary>
    [Fact]
    public void StorePanelOpensAndCloses()
    {
        Do("click Main.Store");
        Assert.True(Shown("Store_panel"));
        Assert.False(Shown("main_panel"));
        int clicks = Part<AudioSource>("Click").shots;
        Do("click Main.Info");
        Assert.Equal(clicks + 1, Part<AudioSource>("Click").shots);
        Do("click Main.Back_Store_Main");
        Assert.False(Shown("Store_panel"));
        Assert.True(Shown("main_panel"));
    }

    [Fact]
    public void RewardAsksForARewardedVideo()
    {
        Do("click Main.Reward");
        Assert.True(AdsManager.Instance.rewardedVideoAsked);
    }

    /// <summary>
    /// Four buses show one at a time with their panels. Left is hidden on the first bus and Right
    /// on the fourth, and clicking a hidden button is reported as such.
    /// </summary>
    [Fact]
    public void BrowseTheBuses()
    {
        Do("pref TotalCoin 700", "click Main.Store");
        Assert.Contains("left is hidden", Do("click Store.Left"));
        Assert.Equal("700", Text("cashtxt"));
        Do("click Store.Right", "click Store.Right", "click Store.Right");
        Assert.True(Shown("bus4") && Shown("panel4"));
        Assert.False(Shown("bus1") || Shown("bus2") || Shown("bus3") || Shown("panel3"));
        Assert.False(Shown("right"));
        Assert.Contains("right is hidden", Do("click Store.Right"));
    }

    /// <summary>
    /// Bus 2 costs 1000, so 1500 leaves 500. Buying saves B2 as 1, hides its buy button, price and
    /// lock, and shows the purchase panel for two seconds.
    /// </summary>
    [Fact]
    public void CoinsWonInLevelsBuyABus()
    {
        Do("pref TotalCoin 1500", "click Main.Store", "click Store.Right", "click Store.Buy");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("B2"));
        Assert.False(Shown("buy2") || Shown("price2") || Shown("nxtlock2"));
        Assert.True(Shown("purchsepanel"));
        Do("wait 2");
        Assert.False(Shown("purchsepanel"));
    }

    /// <summary>
    /// Bus 3 costs all of 2000, leaving 0. Bus 4 costs more than 2999, so the coins stay, B4 stays
    /// 0 and the fail panel shows for two seconds.
    /// </summary>
    [Fact]
    public void BuyingTakesExactlyThePriceAndNeedsIt()
    {
        Do("pref TotalCoin 2000", "click Main.Store", "click Store.Right", "click Store.Right", "click Store.Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("B3"));
        Do("pref TotalCoin 2999", "click Store.Right", "click Store.Buy");
        Assert.Equal(2999, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(0, PlayerPrefs.GetInt("B4"));
        Assert.True(Shown("failpanel"));
        Do("wait 2");
        Assert.False(Shown("failpanel"));
    }

    /// <summary>
    /// On the first bus Buy takes no coins and shows neither the purchase panel nor the fail panel.
    /// </summary>
    [Fact]
    public void BusOneIsNotForSale()
    {
        Do("pref TotalCoin 5000", "click Main.Store", "click Store.Buy");
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.False(Shown("purchsepanel") || Shown("failpanel"));
    }

    [Fact]
    public void StoreBackLoadsTheMainMenu()
    {
        Assert.Contains("scene Main loaded", Do("click Main.Store", "click Store.Back"));
    }
}
