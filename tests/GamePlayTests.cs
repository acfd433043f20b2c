using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : EngineTest
{
    readonly ForestScene scene;

    // Built here, after EngineTest's constructor has cleared the engine.
    public GamePlayTests()
    {
        scene = new ForestScene();
    }

    [Fact]
    public void LevelStartsWithItsTruckTimeAndObjective()
    {
        // Storing level 2 makes the test expect the second entry of levels (index 1) to be shown,
        // the first hidden, and a 240-second limit, with the truck held kinematic until OK is
        // pressed.
        PlayerPrefs.SetInt("forestLevelNumber", 2);
        scene.Load();
        EngineHost.Frame();

        Assert.True(scene.truck.activeSelf);
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(40f, scene.truck.transform.position.x);
        Assert.False(scene.levels[0].activeSelf);
        Assert.True(scene.levels[1].activeSelf);
        Assert.Equal(240f, scene.gamePlay.currentLevelTime);
        Assert.True(scene.objectiveDialogue.activeSelf);
        Assert.False(scene.controls.activeSelf);
        Assert.Equal("Pick up the officers at the checkpoint", scene.objectiveText.text);
        Assert.Same(scene.sounds[(int)SoundManager.NameOfSounds.GamePlay], scene.music.clip);
    }

    [Fact]
    public void OkStartsOneTimerCountingDownEachSecond()
    {
        scene.Load();
        EngineHost.Frame();
        scene.gamePlay.okButtonClicked();
        EngineHost.Frame();
        // The first frame after OK shows the full limit as minutes:seconds, so 300 seconds reads
        // 05:00.
        Assert.Equal("05:00", scene.timeText.text);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(scene.controls.activeSelf);

        // A second OK must not start another timer: after 2 more seconds the text must read 04:58,
        // not a lower value.
        scene.gamePlay.okButtonClicked();
        EngineHost.Run(2f);
        Assert.Equal("04:58", scene.timeText.text);
    }

    void Play()
    {
        scene.Load();
        EngineHost.Frame();
        scene.gamePlay.okButtonClicked();
    }

    /// <summary>The player's part: drives the bus into a stop and keeps it there.</summary>
    void ParkAt(int stop, float seconds)
    {
        scene.truck.transform.position = scene.stops[stop].transform.position;
        EngineHost.Run(seconds);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelUntilAVideoGivesMore()
    {
        // The timings are replaced before Play, so both levels get a 2-second limit, and the
        // 3-second run is enough to reach 00:00.
        scene.gamePlay.levelTimings = new[] { 2f, 2f };
        Play();
        EngineHost.Run(3f);

        Assert.Equal("00:00", scene.timeText.text);
        Assert.True(scene.levelFail.activeSelf);
        Assert.True(scene.watchVideo.activeSelf);
        // A failed level freezes time, which is why the video path is expected to restore play.
        Assert.Equal(0f, Time.timeScale);
        // The video is expected to add 30 seconds, to close the fail dialogue and to release the
        // truck.
        scene.gamePlay.WatchVideoToHavetime();
        EngineHost.Frame();
        Assert.Equal("00:30", scene.timeText.text);
        Assert.False(scene.levelFail.activeSelf);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PauseStopsTheTimerAndTheButtonsLoadTheirScenes()
    {
        // The stored scene name is what restart is expected to reload.
        GameConstant.sceneToLoad = "GamePlayForest";
        Play();
        EngineHost.Frame();
        scene.gamePlay.puaseButtonClicked();
        // Two seconds while paused must leave the timer at 05:00.
        EngineHost.Run(2f);
        Assert.Equal("05:00", scene.timeText.text);
        Assert.True(scene.pauseDialogue.activeSelf);
        Assert.False(scene.controls.activeSelf);
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        scene.gamePlay.ResumeButtonClicked();
        // Slightly more than one second is run after resuming, so that a whole second has passed
        // and the text drops to 04:59.
        EngineHost.Run(1.1f);
        Assert.Equal("04:59", scene.timeText.text);
        Assert.False(scene.pauseDialogue.activeSelf);

        scene.gamePlay.restart();
        Assert.Equal("GamePlayForest", SceneAskedFor);
        scene.gamePlay.restartFreeMode();
        Assert.Equal("FreeMode", SceneAskedFor);
        scene.gamePlay.Home();
        Assert.Equal("MainMenu", SceneAskedFor);
        scene.gamePlay.Next();
        Assert.Equal("LevelSelection", SceneAskedFor);
        // Escape while paused is expected to leave for TruckSelection and to set timeScale back to
        // 1.
        scene.gamePlay.puaseButtonClicked();
        EngineHost.Press(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("TruckSelection", SceneAskedFor);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FreeModeShowsTheControlsInsteadOfTheObjective()
    {
        scene.gamePlay.FreeMode = true;
        scene.Load();
        EngineHost.Frame();
        Assert.True(scene.controls.activeSelf);
        Assert.False(scene.objectiveDialogue.activeSelf);
    }

    /// <summary>
    /// The columns are the weather, the sun's expected red channel on a 0 to 255 scale, the map
    /// colour, an index into day, night and rain skies, rain, snow, and whether the ambient blue
    /// should be 114.
    /// </summary>
    [Theory]
    [InlineData(StopHandlerScript.SceneType.Day, 214, "black", 0, false, false, false)]
    [InlineData(StopHandlerScript.SceneType.Night, 10, "white", 1, false, false, true)]
    [InlineData(StopHandlerScript.SceneType.Rainy, 91, "cyan", 2, true, false, false)]
    [InlineData(StopHandlerScript.SceneType.RainyNight, 10, "cyan", 1, true, false, true)]
    [InlineData(StopHandlerScript.SceneType.Snow, 91, "cyan", 2, false, true, false)]
    public void WeatherSetsLightMapSkyAndPrecipitation(StopHandlerScript.SceneType type, int red, string map, int sky, bool rain, bool snow, bool night)
    {
        // Each case builds its own scene with the weather under test, and it checks right after
        // Load with no frame run.
        var weather = new ForestScene(type);
        weather.Load();

        Assert.Equal(red, (int)System.Math.Round(weather.sun.color.r * 255));
        Assert.Equal(map == "black" ? Color.black : map == "white" ? Color.white : Color.cyan, weather.map.color);
        Assert.Same(new[] { weather.daySky, weather.nightSky, weather.rainSky }[sky], RenderSettings.skybox);
        Assert.Equal(rain, weather.rain.activeSelf);
        Assert.Equal(snow, weather.snow.activeSelf);
        Assert.Equal(night ? 114 : 0, (int)System.Math.Round(RenderSettings.ambientLight.b * 255));
    }

    [Fact]
    public void OnlyTheCurrentStopIsActiveAndTheArrowPointsAtIt()
    {
        // The arrow is placed before Load so that its first frame aims from a known point.
        scene.arrow.transform.position = new Vector3(20f, 0f, 20f);
        scene.Load();
        EngineHost.Frame();

        Assert.True(scene.stops[0].activeSelf);
        Assert.False(scene.stops[1].activeSelf);
        Assert.Equal(270f, scene.arrow.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ParkingBringsTheOfficersAboardAndActivatesTheNextStop()
    {
        Play();
        // After 2 seconds parked the fill is about half, so a full parking takes about 4 seconds,
        // and the next 2.2-second run completes it.
        ParkAt(0, 2f);
        Assert.InRange(scene.parkingImages[0].fillAmount, 0.45f, 0.55f);
        EngineHost.Run(2.2f);
        Assert.False(scene.parkingImages[0].gameObject.activeSelf);
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.False(scene.controls.activeSelf);
        // When parking completes, the truck is held, the controls are hidden, the stop's camera is
        // on, and the first officer walks while the second waits.
        Assert.True(scene.stops[0].GetComponent<destinationScript>().cameraObject.activeSelf);
        Assert.True(scene.officers[0].GetComponent<Animation>().IsPlaying("walk"));
        Assert.False(scene.officers[1].GetComponent<MoveTowardsTarget>().enabled);

        // Six more seconds let the boarding finish: every officer must test false and every seat
        // be shown, and then the next stop takes over with its objective.
        EngineHost.Run(6f);
        Assert.All(scene.officers, officer => Assert.False(officer));
        Assert.All(scene.seats, seat => Assert.True(seat.activeSelf));
        Assert.True(scene.stops[1].activeSelf);
        Assert.False(scene.stops[0].activeSelf);
        Assert.Equal("Take the officers to the police station", scene.objectiveText.text);
        Assert.True(scene.objectiveDialogue.activeSelf);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        // The timer is expected to stand still while the new objective is on screen, so the text
        // is the same 2 seconds later.
        string stopped = scene.timeText.text;
        EngineHost.Run(2f);
        Assert.Equal(stopped, scene.timeText.text);
    }

    [Fact]
    public void LeavingAStopBeforeItFillsStartsTheFillAgain()
    {
        Play();
        // Three seconds parked leaves the fill short of full; moving the truck away to the origin
        // must reset it to 0 and leave the stop active.
        ParkAt(0, 3f);
        scene.truck.transform.position = new Vector3(0f, 0f, 0f);
        EngineHost.Run(3f);

        Assert.Equal(0f, scene.parkingImages[0].fillAmount);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(scene.stops[0].activeSelf);
    }

    [Fact]
    public void TheLastStopCompletesTheLevel()
    {
        GameConstant.sceneToLoad = "GamePlayForest";
        // With RateCountGP preset to 1, the rate dialogue is expected on this completion.
        PlayerPrefs.SetInt("RateCountGP", 1);
        Play();
        // Ten seconds covers parking and boarding at the first stop, and OK dismisses the second
        // objective before the last stop.
        ParkAt(0, 10f);
        scene.gamePlay.okButtonClicked();
        ParkAt(1, 4.5f);

        Assert.All(scene.seats, seat => Assert.False(seat.activeSelf));
        // Two officers are expected to walk off toward the first newTargetToLookAt, playing their
        // walk animation.
        var walkingOff = Object.FindObjectsOfType<MoveTowardsTarget>().Where(m => m.enabled).ToList();
        Assert.Equal(2, walkingOff.Count);
        Assert.All(walkingOff, m => Assert.Same(scene.stopHandler.newTargetToLookAt[0], m.target));
        Assert.All(walkingOff, m => Assert.True(m.GetComponent<Animation>().IsPlaying("walk")));
        Assert.False(scene.levelComplete.activeSelf);
        // The level completes within the next 5.5 seconds: it pays 500 cash, and the level number
        // and unlocked count both move from 1 to 2.
        EngineHost.Run(5.5f);
        Assert.True(scene.levelComplete.activeSelf);
        Assert.False(scene.controls.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("ForestLevelUnlocked"));
        Assert.True(scene.rateDialogue.activeSelf);
        // Two seconds after completion an ad is expected as the last line logged.
        EngineHost.Run(2f);
        Assert.EndsWith("Ad shown\n", Log.Replace("\r", ""));
    }

    [Fact]
    public void CompletionRulesForReplaysRewardedLevelsAndTheRateDialogue()
    {
        GameConstant.sceneToLoad = "GamePlayForest";
        // An unlocked count of 5 already exceeds the next level, so a completion must leave it at
        // 5 while the level number still moves to 2.
        PlayerPrefs.SetInt("ForestLevelUnlocked", 5);
        scene.Load();
        scene.stopHandler.showGameOver();
        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.Equal(5, PlayerPrefs.GetInt("ForestLevelUnlocked"));
        // On this first completion, with no rate count stored, the rate dialogue stays hidden.
        Assert.False(scene.rateDialogue.activeSelf);

        // A rewarded level must not move the level number again; cash has reached 1000 over the
        // two completions, and the rate dialogue now shows.
        GameConstant.isRewardedLevel = true;
        scene.stopHandler.showGameOver();
        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
        Assert.True(scene.rateDialogue.activeSelf);
    }

    [Fact]
    public void AccidentsFailTheLevelWithTheirText()
    {
        // The hazards are spaced 20 units apart on x, so the truck sitting on one does not touch
        // another.
        var water = scene.Add("Water", x: -20f).AddComponent<waterScript>();
        var soldier = scene.Add("Soldier", x: -40f).AddComponent<armyPersonRuin>();
        var weapons = scene.Add("Weapons", x: -60f).AddComponent<objectDrop>();
        var earth = scene.Add("Earth", x: -80f, tag: "Earth");
        foreach (var box in new GameObject[] { water.gameObject, soldier.gameObject, weapons.gameObject, earth })
        {
            scene.Box(box, 4f, true);
        }
        water.gamePlayScript = soldier.gamePlayScript = weapons.gamePlayScript = scene.gamePlay;
        water.gameFailText = soldier.gameFailText = weapons.gameFailText = scene.failText;
        Play();

        scene.truck.transform.position = water.transform.position;
        // Water is expected to fail the level between 0.4 and 0.6 seconds after the truck reaches
        // it.
        EngineHost.Run(0.4f);
        Assert.False(scene.levelFail.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(scene.levelFail.activeSelf);
        Assert.StartsWith("Drive Safe!", scene.failText.text);

        // The video clears each failure before the next hazard is tried.
        scene.gamePlay.WatchVideoToHavetime();
        scene.truck.transform.position = soldier.transform.position;
        // The soldier fails the level between 0.9 and 1.1 seconds after contact.
        EngineHost.Run(0.9f);
        Assert.False(scene.levelFail.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal("You Killed a solider.", scene.failText.text);

        scene.gamePlay.WatchVideoToHavetime();
        // The weapons fail the level when they reach the object tagged Earth; the truck need not
        // be there.
        weapons.transform.position = earth.transform.position;
        EngineHost.Run(1.1f);
        Assert.True(scene.levelFail.activeSelf);
        Assert.Equal("You dropped the Important weapons ", scene.failText.text);
    }

    [Fact]
    public void LightButtonsToggleAndOneIndicatorTurnsTheOtherOff()
    {
        scene.Load();
        EngineHost.Frame();
        var lights = scene.truck.GetComponent<LightsManager>();
        Assert.False(lights.headLights[0].activeSelf);

        // Each headlight button shows the opposite button, so On hides itself and shows Off.
        lights.headLightOnFunction();
        Assert.True(lights.headLights[0].activeSelf);
        Assert.True(lights.headLightOffUI.activeSelf);
        Assert.False(lights.headLightOnUI.activeSelf);
        // The indicators exclude each other: turning the right one on turns the left one off and
        // shows its On button again.
        lights.leftIndicatorOnFunction();
        lights.rightIndicatorOnFunction();
        Assert.True(lights.rightIndicators[0].activeSelf);
        Assert.False(lights.leftIndicators[0].activeSelf);
        Assert.True(lights.leftIndicatorOnUI.activeSelf);
        lights.headLightOffFunction();
        Assert.False(lights.headLights[0].activeSelf);
        Assert.True(lights.headLightOnUI.activeSelf);
    }
}
