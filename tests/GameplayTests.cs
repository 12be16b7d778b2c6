/*
 * Drives the game's levels through the example's text commands, then checks what the scene, saved
 * values, ad calls and time scale show. Each test gets a fresh start from GameTest and picks a
 * level with Level. It then advances time with wait commands and plays the player with click,
 * enter and leave. The waits add up to the delays of the level scripts, so changing one delay
 * means changing every sum after it. LibraryTests at the end checks the dictionary class on its
 * own, with no scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The levels themselves and the scripts of the route.</summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// One row per level, in level order: the bus's starting x position, its starting y rotation in
    /// degrees, and the level's time limit in seconds.
    /// </summary>
    static readonly float[,] starts =
    {
        { 32.2f, 270, 190 }, { -282.9f, 180, 150 }, { -838.13f, 90, 160 }, { -215.08f, 0, 300 }, { -854.7f, 180, 260 },
        { -673.64f, 180, 250 }, { -1078.05f, 90, 220 }, { -269f, 0, 240 }, { 12.5f, 180, 261 }, { -1068.8f, 180, 219 }
    };

    [Fact]
    public void EachLevelStartsInItsPlace()
    {
        for (int n = 1; n <= 10; n++)
        {
            // Restarts the example so each level begins from the menu, without what the previous
            // pass left behind.
            Example.Start();
            // Levels after the first start with the saved control set to Tilt, which the
            // accelerometer check below expects; level 1 keeps the default steering wheel.
            if (n > 1)
                Do("pref Control Tilt");
            Level(n);
            // Level 1 uses the camera named cam, and level n uses cam followed by n - 1, so level
            // 4 looks for cam3.
            string cam = n == 1 ? "cam" : "cam" + (n - 1);
            // Level ends with a one-second wait, so the clock already shows one second under the
            // limit: level 4 has 300 seconds, left is 299 and the display reads 04:59.
            int left = (int)starts[n - 1, 2] - 1;
            Assert.True(Shown(cam) && Shown("lvl" + n));
            Assert.False(Shown("rcc_canvas") || Shown("canvas"));
            Assert.Equal(starts[n - 1, 0], Get("Player").transform.position.x);
            Assert.Equal(starts[n - 1, 1], Get("Player").transform.eulerAngles.y, 2);
            Assert.Equal((left / 60).ToString("00") + ":" + (left % 60).ToString("00"), Text("TimeDisplay"));
            Assert.Equal(n > 1, RCC_Settings.instance.useAccelerometerForSteering);
            Assert.Equal(n == 1, RCC_Settings.instance.useSteeringWheelForSteering);
            // Two seconds later the opening camera is gone and the driving controls appear.
            Do("wait 2");
            Assert.False(Shown(cam));
            Assert.True(Shown("rcc_canvas") && Shown("canvas"));
        }
    }

    /// <summary>
    /// Level 2 has 150 seconds, so after Level's second and one more the display reads 02:28. The
    /// fuel bought at 60 seconds with the 30 coins keeps the tank from emptying first, since the
    /// fuel test fails about 123 seconds into level 1. At 148 seconds nothing has failed; at 150
    /// the clock reads 00:00, the fail panel shows and time stops.
    /// </summary>
    [Fact]
    public void TimerRunsOutAndFailsTheLevel()
    {
        Level(2);
        Do("pref TotalCoin 30", "wait 1");
        Assert.Equal("02:28", Text("TimeDisplay"));
        Do("wait 59", "click Gameplay.FuelButton", "wait 88");
        Assert.False(Shown("FailPanel"));
        Do("wait 2");
        Assert.Equal("00:00", Text("TimeDisplay"));
        Assert.True(Shown("FailPanel"));
        Assert.Equal("LevelFailed", AdsManager.Instance.lastAd);
        Assert.True(Time.timeScale < 0.001f);
    }

    /// <summary>
    /// Level 1 starts at 189 seconds left (03:09). Nine seconds later the display reads 03:00 and
    /// one more gives 02:59, so the minutes change only when the seconds pass zero. Level 2 is
    /// checked the same way at 60 and 59 seconds left.
    /// </summary>
    [Fact]
    public void TimerMinutesDropAtTheRightSecond()
    {
        Level(1);
        Assert.Equal("03:09", Text("TimeDisplay"));
        Do("wait 9");
        Assert.Equal("03:00", Text("TimeDisplay"));
        Do("wait 1");
        Assert.Equal("02:59", Text("TimeDisplay"));
        Example.Start();
        Level(2);
        Do("wait 89");
        Assert.Equal("01:00", Text("TimeDisplay"));
        Do("wait 1");
        Assert.Equal("00:59", Text("TimeDisplay"));
    }

    /// <summary>
    /// The gauge falls within the first second. The low-fuel warning and its button appear 110
    /// seconds into the level, and the fail panel 123 seconds in.
    /// </summary>
    [Fact]
    public void FuelDrainsWarnsAndRunsOut()
    {
        Level(1);
        Do("wait 1");
        Assert.True(Part<Image>("pic").fillAmount < 1);
        Assert.False(Part<Image>("lowfuel").enabled || Shown("lowfuelbutton"));
        Do("wait 109");
        Assert.True(Part<Image>("lowfuel").enabled && Shown("lowfuelbutton"));
        Assert.False(Shown("FailPanel"));
        Do("wait 13");
        Assert.True(Shown("FailPanel"));
    }

    /// <summary>
    /// At 110 seconds the tank is low. With 29 coins the button buys nothing and the gauge stays
    /// under 0.1. With 60 coins one press costs 30 and clears the warning. A second press with the
    /// last 30 fills the tank again, and the gauge holds at 1 at most.
    /// </summary>
    [Fact]
    public void FuelButtonNeedsThirtyCoinsAndFillsToFullAtMost()
    {
        Level(1);
        Do("wait 110", "pref TotalCoin 29", "click Gameplay.FuelButton");
        Assert.Equal(29, PlayerPrefs.GetInt("TotalCoin"));
        Assert.True(Part<Image>("pic").fillAmount < 0.1f && Shown("lowfuelbutton"));
        Do("pref TotalCoin 60", "click Gameplay.FuelButton");
        Assert.Equal(30, PlayerPrefs.GetInt("TotalCoin"));
        Assert.False(Part<Image>("lowfuel").enabled || Shown("lowfuelbutton"));
        Do("click Gameplay.FuelButton");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
        Assert.InRange(Part<Image>("pic").fillAmount, 0.999f, 1f);
    }

    /// <summary>
    /// Ends the intro, stops at all four park points and waits out the 12.5 seconds that boarding
    /// takes, leaving the bus free to drive to the drop point.
    /// </summary>
    void PickUp()
    {
        Do("wait 2");
        EnterParkPoints();
        Do("wait 12.5");
    }

    /// <summary>
    /// Stopping at the park points opens the front door and holds the bus still. The riders walk
    /// out after about a second and are seated 12.5 seconds in, when the bus is released and the
    /// drop point replaces the pickup point.
    /// </summary>
    [Fact]
    public void PickupBoardsTheRiders()
    {
        Level(1);
        Do("wait 2");
        EnterParkPoints();
        Assert.True(Part<Animator>("Door1").GetBool("open") && Part<Rigidbody>("Player").isKinematic);
        Assert.False(Shown("rcc_canvas") || Shown("parkpoint"));
        Do("wait 1.1");
        Assert.True(Shown("civil_lady") && Shown("civil_father"));
        Do("wait 11.4");
        Assert.True(Shown("civil_lady_sit") && Shown("civil_father_sit"));
        Assert.False(Shown("civil_lady") || Part<Rigidbody>("Player").isKinematic);
        Assert.True(Shown("rcc_canvas") && Shown("park_point_drop"));
        Assert.False(Shown("park_point"));
    }

    /// <summary>
    /// Entering the park points a second time, after pickup, is the drop. The rear door opens 2.1
    /// seconds in and the complete panel shows 13.3 seconds in, adding 100 coins to the zero total
    /// and saving level 1 as done.
    /// </summary>
    [Fact]
    public void DropCompletesTheLevel()
    {
        Level(1);
        PickUp();
        EnterParkPoints();
        Assert.True(Shown("cam1"));
        Assert.False(Shown("rcc_canvas"));
        Do("wait 2.1");
        Assert.True(Part<Animator>("Door2").GetBool("open") && Part<Rigidbody>("Player").isKinematic);
        Assert.False(Shown("CompPanel"));
        Do("wait 11.2");
        Assert.True(Shown("CompPanel") && Shown("nextButton"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("lvl1"));
        Assert.Equal("levelcomplete", AdsManager.Instance.lastAd);
        Assert.True(Time.timeScale < 0.001f);
    }

    /// <summary>
    /// Level 10 is the last, so after the same 13.3-second drop the complete panel has no next
    /// button.
    /// </summary>
    [Fact]
    public void LastLevelCompleteHidesNext()
    {
        Level(10);
        PickUp();
        EnterParkPoints();
        Do("wait 13.3");
        Assert.True(Shown("CompPanel"));
        Assert.False(Shown("nextButton"));
    }

    /// <summary>
    /// Pause stops time and asks for the Pause ad; Resume sets time back to 1 and leaves no
    /// SmallTopRight banner.
    /// </summary>
    [Fact]
    public void PauseAndResume()
    {
        Level(3);
        Do("click Gameplay.Pause");
        Assert.True(Shown("PausePanel"));
        Assert.Equal("Pause", AdsManager.Instance.lastAd);
        Assert.True(Time.timeScale < 0.001f);
        Do("click Gameplay.Resume");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("SmallTopRight", AdsManager.Instance.banners);
    }

    /// <summary>
    /// Next from level 1 reloads the gameplay scene with level 2, which uses camera cam1. Restart
    /// reloads it without changing the counter, and Home loads the menu.
    /// </summary>
    [Fact]
    public void NextRestartAndHome()
    {
        Level(1);
        Assert.Contains("scene Gameplay loaded", Do("click Gameplay.Next"));
        Assert.True(Shown("lvl2") && Shown("cam1"));
        Assert.Contains("scene Gameplay loaded", Do("click Gameplay.Restar"));
        Assert.Equal(2, Levels.Counter);
        Assert.True(Shown("lvl2"));
        Assert.Contains("scene Main loaded", Do("click Gameplay.Home"));
    }

    /// <summary>
    /// Each in-game control button saves its choice and shows only its own picture; Button turns
    /// off both tilt and wheel steering.
    /// </summary>
    [Fact]
    public void InGameControlChoice()
    {
        Level(1);
        Do("click Gameplay.Button");
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering || RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal("Button", PlayerPrefs.GetString("Control"));
        Assert.True(Shown("img_button"));
        Assert.False(Shown("img_stering") || Shown("img_tilt"));
        Do("click Gameplay.Tilt");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering && Shown("img_tilt"));
        Do("click Gameplay.Stering");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering && Shown("img_stering"));
        Assert.Equal("Steer", PlayerPrefs.GetString("Control"));
    }

    /// <summary>
    /// Each of the first three presses shows only the car camera at its index; after the fourth
    /// press none of the three is shown.
    /// </summary>
    [Fact]
    public void CameraGoesThroughTheCarCameras()
    {
        Level(1);
        string[] cameras = { "cam_car", "cam_car1", "cam_car2" };
        for (int press = 0; press < 4; press++)
        {
            Do("click Gameplay.Camera");
            for (int i = 0; i < 3; i++)
                Assert.Equal(i == press, Shown(cameras[i]));
        }
    }

    [Fact]
    public void Horn()
    {
        Level(1);
        Do("click Gameplay.Horn_dn");
        Assert.True(Shown("horn"));
        Do("click Gameplay.Horn_Up");
        Assert.False(Shown("horn"));
    }

    /// <summary>
    /// The in-game sound buttons stop and restart the music and save 0 or 1 under sound.
    /// </summary>
    [Fact]
    public void InGameSoundToggle()
    {
        Level(1);
        Do("click Gameplay.Sound_On");
        Assert.True(Shown("soundOff"));
        Assert.False(Part<AudioSource>("Sound").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Do("click Gameplay.Sound_Off");
        Assert.True(Shown("soundOn") && Part<AudioSource>("Sound").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    /// <summary>
    /// With 100 coins, passing a light while the red signal is on costs 30, shows a warning and
    /// clears that light's flag. Passing TrafficLight3 instead pays 15, giving 85. Entering the
    /// group again with no light entered pays nothing, and the reward picture goes after two
    /// seconds.
    /// </summary>
    [Fact]
    public void TrafficLightsFineRedAndRewardGreen()
    {
        Level(1);
        Do("pref TotalCoin 100", "enter TrafficLight", "set signal1_red on", "enter TrafficLightGroup");
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCoin"));
        Assert.True(Shown("light_warning"));
        Assert.False(TrafficLight.count);
        Do("wait 2", "leave TrafficLight", "enter TrafficLight3", "enter TrafficLightGroup");
        Assert.False(Shown("light_warning"));
        Assert.Equal(85, PlayerPrefs.GetInt("TotalCoin"));
        Assert.True(Shown("light_pic"));
        Do("leave TrafficLight3", "enter TrafficLightGroup");
        Assert.Equal(85, PlayerPrefs.GetInt("TotalCoin"));
        Do("wait 2");
        Assert.False(Shown("light_pic"));
    }

    /// <summary>
    /// The minimap takes the bus's x and z at a fixed height of 300, looks straight down at 90
    /// degrees and turns with the bus's yaw.
    /// </summary>
    [Fact]
    public void MinimapFollowsTheBus()
    {
        Level(1);
        Get("Player").transform.position = new Vector3(5, 3, 7);
        Get("Player").transform.rotation = Quaternion.Euler(0, 45, 0);
        Do("wait 0.02");
        Assert.Equal("(5, 300, 7)", Get("minimap").transform.position.ToString());
        Assert.Equal(90, Get("minimap").transform.eulerAngles.x, 2);
        Assert.Equal(45, Get("minimap").transform.eulerAngles.y, 2);
    }

    /// <summary>
    /// The tractor's marker takes the tractor's x and z at a fixed height of 460, and its yaw.
    /// </summary>
    [Fact]
    public void TractorPointFollowsTheTractor()
    {
        Level(1);
        Get("Tractor").transform.position = new Vector3(10, 2, -4);
        Get("Tractor").transform.rotation = Quaternion.Euler(0, 30, 0);
        Do("wait 0.02");
        Assert.Equal("(10, 460, -4)", Get("tractor_point").transform.position.ToString());
        Assert.Equal(30, Get("tractor_point").transform.eulerAngles.y, 2);
    }

    /// <summary>
    /// The door's animator has only one of its open and close flags set at a time.
    /// </summary>
    [Fact]
    public void DoorOpensAndCloses()
    {
        Level(1);
        Do("click Door.Open");
        Assert.True(Part<Animator>("Door1").GetBool("open"));
        Assert.False(Part<Animator>("Door1").GetBool("close"));
        Do("click Door.Close");
        Assert.False(Part<Animator>("Door1").GetBool("open"));
        Assert.True(Part<Animator>("Door1").GetBool("close"));
    }

    /// <summary>
    /// In the store the showroom bus turns 5 degrees over the 0.02-second wait, taken modulo 360 so
    /// a turn past 355 wraps. In level 1 the effect object is destroyed after a second, which makes
    /// its bool test false, while the spark stays and shows.
    /// </summary>
    [Fact]
    public void ShowroomBusTurnsAndEffectsEnd()
    {
        Do("click Main.Store");
        float turn = Get("bus1").transform.eulerAngles.y;
        Do("wait 0.02");
        Assert.Equal((turn + 5) % 360, Get("bus1").transform.eulerAngles.y, 2);
        Level(1);
        Assert.True(Get("effect"));
        Do("wait 1");
        Assert.False(Get("effect"));
        Assert.True(Get("spark") && Shown("spark"));
    }

    /// <summary>
    /// An object given a TimedObjectDestructor with its defaults is destroyed after a second,
    /// together with its child.
    /// </summary>
    [Fact]
    public void EffectWithoutDetachTakesItsChildren()
    {
        GameObject smoke = new GameObject("smoke");
        GameObject puff = new GameObject("puff");
        puff.transform.parent = smoke.transform;
        smoke.AddComponent<TimedObjectDestructor>();
        Do("wait 1");
        Assert.False(smoke || puff);
    }
}

/// <summary>The library class, which needs no scene.</summary>
public class LibraryTests
{
    /// <summary>
    /// Reading the table by its first key adds an empty inner table for it, so b counts as present
    /// once read. A pair counts only after a value is stored under both keys.
    /// </summary>
    [Fact]
    public void MultiKeyDictionaryAddsOnReadAndAnswersBothKeys()
    {
        MultiKeyDictionary<string, int, string> table = new MultiKeyDictionary<string, int, string>();
        Assert.False(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a"));
        table["a"][1] = "one";
        Assert.True(table.ContainsKey("a", 1));
        Assert.False(table.ContainsKey("a", 2));
        Assert.Empty(table["b"]);
        Assert.True(table.ContainsKey("b"));
    }
}
