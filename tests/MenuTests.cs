/*
 * Tests the menu scenes, meaning the main menu, level selection and vehicle selection, each built
 * from SceneObjects. Every builder first adds the screen script and the objects it refers to, then
 * calls Open. Open adds the ads manager and the sound manager with five clips and an AudioSource,
 * loads everything, and runs one frame before the test acts. Actions are button methods called
 * directly, purchase results sent through AdsSDKManager.InAppResult, and Escape presses. The
 * checks cover the scene asked for, PlayerPrefs values, which objects are active, the music clip,
 * and the ads and Application lines written to the captured log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    readonly SceneObjects objects = new SceneObjects();
    /// <summary>
    /// There are five clips, read by index with SoundManager.NameOfSounds values.
    /// </summary>
    readonly AudioClip[] sounds = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
    AudioSource music;

    /// <summary>
    /// Open must come after the screen's objects are added, since it loads the scene and runs the
    /// first frame.
    /// </summary>
    void Open()
    {
        objects.Add<AdsSDKManager>("AdsSDKManager");
        var soundManager = objects.Add<SoundManager>("SoundManager");
        soundManager.sounds = sounds;
        soundManager.audioSource = music = soundManager.gameObject.AddComponent<AudioSource>();
        objects.Load();
        EngineHost.Frame();
    }

    mainMenuScript MainMenu()
    {
        var menu = objects.Add<mainMenuScript>("MainMenu");
        menu.Loading = objects.Add("Loading");
        menu.removeadsBTN = objects.Add("RemoveAds");
        Open();
        return menu;
    }

    levelSelectionScript LevelSelection()
    {
        var levels = objects.Add<levelSelectionScript>("LevelSelection");
        levels.forestLevels = new[] { objects.Add("Lock1"), objects.Add("Lock2"), objects.Add("Lock3") };
        levels.forestSelectedLevel = new[] { objects.Add("Selected1"), objects.Add("Selected2"), objects.Add("Selected3") };
        levels.forestLevel = objects.Add("ForestLevels");
        levels.Loading = objects.Add("Loading");
        levels.unlockAll = objects.Add("UnlockAll");
        levels.alertDialouge = objects.Add("Alert", false);
        Open();
        return levels;
    }

    truckSelection TruckSelection()
    {
        var trucks = objects.Add<truckSelection>("TruckSelection");
        trucks.trucks = new[] { objects.Add("TukTuk1"), objects.Add("TukTuk2"), objects.Add("TukTuk3") };
        trucks.speedBar = objects.Add<Image>("SpeedBar");
        trucks.brakeBar = objects.Add<Image>("BrakeBar");
        trucks.AccelerationBar = objects.Add<Image>("AccelerationBar");
        trucks.stabilityBar = objects.Add<Image>("StabilityBar");
        // The stat arrays are indexed by vehicle, so index 2 carries 0.9, 0.8, 0.7 and 0.9 and
        // costs 1000.
        trucks.speed = new[] { 0.2f, 0.5f, 0.9f };
        trucks.brake = new[] { 0.3f, 0.6f, 0.8f };
        trucks.acceleration = new[] { 0.4f, 0.5f, 0.7f };
        trucks.stability = new[] { 0.5f, 0.6f, 0.9f };
        trucks.cost = new[] { 0, 500, 1000 };
        trucks.lockStatus = new bool[3];
        trucks.Loading = objects.Add("Loading");
        trucks.CashText = objects.Add<Text>("Cash");
        trucks.CostText = objects.Add<Text>("Cost");
        trucks.BuyDialogue = objects.Add("BuyDialogue");
        trucks.BuyButton = objects.Add("BuyButton");
        trucks.PlayButton = objects.Add("PlayButton");
        Open();
        return trucks;
    }

    [Fact]
    public void MainMenuOpensWithBannerMusicAndALaterAd()
    {
        // The time scale is left at 0 to check that the main menu sets it back to 1.
        Time.timeScale = 0f;
        var menu = MainMenu();

        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.Loading.activeSelf);
        Assert.True(menu.removeadsBTN.activeSelf);
        Assert.Contains("Banner shown at Top", Log);
        Assert.Same(sounds[(int)SoundManager.NameOfSounds.MainMenu], music.clip);
        Assert.True(music.isPlaying);
        Assert.DoesNotContain("Ad shown", Log);
        // The delayed ad must not appear before about 5 seconds have passed.
        EngineHost.Run(5.1f);
        Assert.Contains("Ad shown", Log);
    }

    [Fact]
    public void MainMenuAfterAdsWereRemovedShowsNone()
    {
        // A stored removeads of 1 must hide the button, mark the ads manager as purchased, and let
        // no banner or ad through.
        PlayerPrefs.SetInt("removeads", 1);
        var menu = MainMenu();
        EngineHost.Run(5.1f);

        Assert.False(menu.removeadsBTN.activeSelf);
        Assert.True(Object.FindObjectOfType<AdsSDKManager>().isNoAdsPurchased);
        Assert.DoesNotContain("shown", Log);
    }

    [Fact]
    public void MainMenuButtonsLoadTheirScenes()
    {
        var menu = MainMenu();
        // The Trucks button is the one of these expected to set isTruckButtonClicked.
        menu.play();
        Assert.Equal("LevelSelection", SceneAskedFor);
        Assert.True(menu.Loading.activeSelf);
        Assert.False(GameConstant.isTruckButtonClicked);
        menu.Trucks();
        Assert.Equal("TruckSelection", SceneAskedFor);
        Assert.True(GameConstant.isTruckButtonClicked);
        menu.freemode();
        Assert.Equal("FreeMode", SceneAskedFor);
        menu.moreApps();
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Game+Studio", Log);

        // Escape on the main menu is expected to show an ad and then quit, as the last two log
        // lines.
        EngineHost.Press(KeyCode.Escape);
        EngineHost.Frame();
        Assert.EndsWith("Ad shown\nApplication.Quit\n", Log.Replace("\r", ""));
    }

    [Fact]
    public void RemovingAdsNeedsAPaidPurchase()
    {
        var menu = MainMenu();
        // A success for another product id such as level must not remove ads; only the removeads
        // id does.
        menu.BuyNoADs();
        AdsSDKManager.InAppResult(IAPResult.success, "level");
        Assert.True(menu.removeadsBTN.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));

        AdsSDKManager.InAppResult(IAPResult.success, "removeads");
        Assert.False(menu.removeadsBTN.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
    }

    [Fact]
    public void LevelSelectionHidesTheLocksOfUnlockedLevels()
    {
        // With 2 levels unlocked, the locks of levels 1 and 2 are hidden and only the third stays.
        PlayerPrefs.SetInt("ForestLevelUnlocked", 2);
        var levels = LevelSelection();

        Assert.Equal(new[] { false, false, true }, levels.forestLevels.Select(l => l.activeSelf));
        Assert.True(levels.unlockAll.activeSelf);
        Assert.True(levels.forestLevel.activeSelf);
        Assert.False(levels.Loading.activeSelf);
        Assert.Same(sounds[(int)SoundManager.NameOfSounds.MainMenu], music.clip);
        EngineHost.Run(5.1f);
        Assert.Contains("Ad shown", Log);
    }

    [Fact]
    public void PickingALevelAndPlayingIt()
    {
        var levels = LevelSelection();
        // Levels are numbered from 1: clicking 1 and then 2 leaves only the second marker shown
        // and stores 2.
        levels.forestLevelClicked(1);
        levels.forestLevelClicked(2);
        // Play goes through vehicle selection, with GamePlayForest kept as the scene to load next.
        levels.playuttonlicked();

        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.Equal(new[] { false, true, false }, levels.forestSelectedLevel.Select(l => l.activeSelf));
        Assert.Equal("GamePlayForest", GameConstant.sceneToLoad);
        Assert.Equal("TruckSelection", SceneAskedFor);
        Assert.False(GameConstant.isRewardedLevel);
    }

    [Fact]
    public void ALockedLevelIsPlayedByVideo()
    {
        var levels = LevelSelection();
        levels.lockButton(3);
        Assert.True(levels.alertDialouge.activeSelf);
        // Later closes the alert without loading a scene, and no level number is stored, so the
        // default of 1 comes back.
        levels.LaterBTN();
        Assert.False(levels.alertDialouge.activeSelf);
        Assert.Null(SceneAskedFor);
        Assert.Equal(1, PlayerPrefs.GetInt("forestLevelNumber", 1));

        levels.lockButton(3);
        // A video plays the locked level: it stores 3, marks the level as rewarded and moves on to
        // vehicle selection.
        levels.WatchVideoClick();
        Assert.Equal(3, PlayerPrefs.GetInt("forestLevelNumber"));
        Assert.True(GameConstant.isRewardedLevel);
        Assert.Equal("TruckSelection", SceneAskedFor);
    }

    [Fact]
    public void UnlockingAllLevelsNeedsAPaidPurchase()
    {
        var levels = LevelSelection();
        // The button alone unlocks nothing; the level purchase result unlocks all three and stores
        // an unlocked count of 3.
        levels.UnlockAll();
        Assert.True(levels.unlockAll.activeSelf);
        Assert.True(levels.forestLevels[1].activeSelf);

        AdsSDKManager.InAppResult(IAPResult.success, "level");
        Assert.All(levels.forestLevels, l => Assert.False(l.activeSelf));
        Assert.False(levels.unlockAll.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockAll"));
        Assert.Equal(3, PlayerPrefs.GetInt("ForestLevelUnlocked"));
    }

    [Fact]
    public void BackButtonsReturnToThePreviousScreen()
    {
        // Both screens share one scene, so each is disabled in turn to see which screen Escape
        // reaches.
        var levels = LevelSelection();
        var trucks = TruckSelection();
        // The level screen's Home is expected to show an ad on its way to the main menu.
        levels.Home();
        Assert.Equal("MainMenu", SceneAskedFor);
        Assert.Contains("Ad shown", Log);
        trucks.Home();
        Assert.Equal("LevelSelection", SceneAskedFor);

        levels.enabled = false;
        EngineHost.Press(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("LevelSelection", SceneAskedFor);
        levels.enabled = true;
        trucks.enabled = false;
        EngineHost.Press(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("MainMenu", SceneAskedFor);
    }

    [Fact]
    public void BrowsingVehiclesWrapsAroundAndShowsTheirStats()
    {
        var trucks = TruckSelection();
        Assert.True(trucks.PlayButton.activeSelf);
        Assert.False(trucks.BuyDialogue.activeSelf);

        // Left from vehicle 0 wraps to index 2, which is locked and costs 1000, so the buy
        // dialogue replaces Play and the bars show that vehicle's stats.
        trucks.LeftButtonClicked();
        Assert.Equal(new[] { false, false, true }, trucks.trucks.Select(t => t.activeSelf));
        Assert.Equal("1000$", trucks.CostText.text);
        Assert.True(trucks.BuyDialogue.activeSelf);
        Assert.False(trucks.PlayButton.activeSelf);
        Assert.Equal(new[] { 0.9f, 0.8f, 0.7f, 0.9f }, new[] { trucks.speedBar, trucks.brakeBar, trucks.AccelerationBar, trucks.stabilityBar }.Select(b => b.fillAmount));
        // Right from index 2 wraps back to 0.
        trucks.RightButtonClicked();
        Assert.Equal(0, trucks.selectedTruck);
        Assert.True(trucks.trucks[0].activeSelf);
        Assert.Equal(0.2f, trucks.speedBar.fillAmount);
    }

    [Fact]
    public void BuyingAVehicleNeedsEnoughCash()
    {
        PlayerPrefs.SetInt("Cash", 400);
        var trucks = TruckSelection();
        // The second vehicle costs 500, so 400 cash buys nothing and the vehicle stays locked.
        trucks.RightButtonClicked();
        trucks.BuyButtonClicked();
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
        Assert.True(trucks.lockStatus[1]);
        Assert.True(trucks.BuyDialogue.activeSelf);

        PlayerPrefs.SetInt("Cash", 600);
        // With 600 cash the purchase leaves 100, stores Truck2 as 1 for index 1, and shows Play
        // again.
        trucks.BuyButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Truck2"));
        Assert.False(trucks.lockStatus[1]);
        Assert.Equal("100$", trucks.CashText.text);
        Assert.True(trucks.PlayButton.activeSelf);
        Assert.False(trucks.BuyDialogue.activeSelf);
    }

    [Fact]
    public void AVideoGivesCash()
    {
        PlayerPrefs.SetInt("Cash", 350);
        var trucks = TruckSelection();
        Assert.Equal("350$", trucks.CashText.text);
        // A video is expected to add 200 cash, so 350 becomes 550 in both the saved value and the
        // text.
        trucks.WatchVideoClicked();
        Assert.Equal(550, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("550$", trucks.CashText.text);
    }

    [Fact]
    public void TheSelectedVehicleIsPlayedWithItsTexture()
    {
        var trucks = TruckSelection();
        trucks.LeftButtonClicked();
        // Selecting index 2 stores TextureID 3 and SelectedTruck 1, then asks for GamePlayForest.
        trucks.SelectButtonClicked();
        Assert.Equal(3, PlayerPrefs.GetInt("TextureID"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedTruck"));
        Assert.Equal("GamePlayForest", SceneAskedFor);
        Assert.True(trucks.Loading.activeSelf);

        // After the engine is reset, a new forest scene is expected to put bodyTextures[2], the
        // entry for TextureID 3, on the body.
        EngineHost.Reset();
        var scene = new ForestScene();
        scene.Load();
        EngineHost.Frame();
        Assert.Same(scene.bodyTextures[2], scene.body.mainTexture);
    }
}
