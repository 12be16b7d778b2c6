/*
 * Checks the level-select scene and its loading screen. It covers which locks show from saved
 * progress, level 1's typed instruction and Ok button, the one-second load of the gameplay scene,
 * and Back to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level select and its loading screen.</summary>
public class LevelsTests : GameTest
{
    /// <summary>
    /// Saving lvl3 as done opens level 4 only; level 2 stays locked because lvl1 is not saved.
    /// </summary>
    [Fact]
    public void LevelSelectUnlocksTheLevelAfterEachOneDone()
    {
        Do("pref lvl3 1", "click Main.Play");
        Assert.False(Shown("lock4"));
        Assert.True(Shown("lock2") && Shown("lock5"));
        Assert.True(Part<AudioSource>("Sound").isPlaying);
        Assert.Contains("SmallTopLeft", AdsManager.Instance.banners);
        Assert.Contains("SmallTopRight", AdsManager.Instance.banners);
    }

    /// <summary>
    /// The instruction types itself in, so after a second it is longer and still a prefix of the
    /// full text. Hidden and shown again, it begins with Level 1 two seconds later. Ok shows the
    /// loading screen, and the scene loads a second after that.
    /// </summary>
    [Fact]
    public void LevelOneShowsItsInstructionFirst()
    {
        Do("click Main.Play", "click Levels.Lvl1");
        Assert.True(Shown("instruction") && Shown("text1"));
        Assert.False(Shown("lvl_panel"));
        string typed = Text("text1");
        Do("wait 1");
        Assert.True(Text("text1").Length > typed.Length);
        Assert.StartsWith(Text("text1"), "Level 1: pick up the riders");
        Do("set text1 off", "set text1 on", "wait 2");
        Assert.StartsWith("Level 1", Text("text1"));
        Do("click Levels.Ok");
        Assert.True(Shown("loading"));
        Assert.False(Shown("instruction"));
        Assert.Contains("scene Gameplay loaded", Do("wait 1"));
        Assert.Equal(1, Levels.Counter);
    }

    /// <summary>
    /// Levels other than the first skip the instruction, and the scene loads at one second, not at
    /// 0.9.
    /// </summary>
    [Fact]
    public void OtherLevelsLoadAfterASecond()
    {
        Do("click Main.Play", "click Levels.Lvl7");
        Assert.True(Shown("loading"));
        Assert.DoesNotContain("loaded", Do("wait 0.9"));
        Assert.Contains("scene Gameplay loaded", Do("wait 0.1"));
        Assert.Equal(7, Levels.Counter);
        Assert.True(Shown("lvl7"));
    }

    [Fact]
    public void LevelsBackLoadsMain()
    {
        Assert.Contains("scene Main loaded", Do("click Main.Play", "click Levels.Back"));
    }

    [Fact]
    public void LoadingScreenTurnsAndFills()
    {
        Do("click Main.Play", "click Levels.Lvl2");
        float fill = Part<Image>("img").fillAmount;
        float turn = Get("loading").transform.eulerAngles.z;
        Do("wait 0.5");
        Assert.True(Part<Image>("img").fillAmount > fill);
        Assert.NotEqual(turn, Get("loading").transform.eulerAngles.z);
    }
}
