/*
 * Builds the GamePlayForest scene in code. Every object comes from SceneObjects.Add, which leaves
 * it inactive, and the constructor then fills each script's public fields as the Inspector would.
 * The truck, stops and officers get box colliders so that EngineHost's physics step can report
 * their overlaps: the truck's box is solid and the others are triggers. Shared objects such as the
 * dialogues, the camera and the truck are handed alike to gamePlay, to each destinationScript and
 * to StopHandlerScript. No script wakes here: the caller must call Load afterwards, and only then
 * do the objects added as active get Awake and OnEnable, with these fields already set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of the GamePlayForest scene, as the scene file would hold them: the ads and sound
/// managers, one tuk-tuk, two levels, two stops in sequence (two officers wait at the first; the
/// second is the final point) and the dialogues. Nothing here plays the game: the scripts do.
/// </summary>
public class ForestScene : SceneObjects
{
    public readonly GameObject truck, controls, objectiveDialogue, pauseDialogue, levelFail, watchVideo, levelComplete, rateDialogue, arrow, rain, snow;
    public readonly GameObject[] levels, seats, officers = new GameObject[2], stops = new GameObject[2];
    public readonly Text timeText, objectiveText, failText;
    public readonly Image[] parkingImages = new Image[2];
    public readonly AudioSource music;
    /// <summary>
    /// Five clips, one for each SoundManager.NameOfSounds value. PlaySound indexes this array by
    /// the enum, so a shorter array would throw for the last names.
    /// </summary>
    public readonly AudioClip[] sounds = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
    public readonly Material body = new Material(null), daySky = new Material(null), nightSky = new Material(null), rainSky = new Material(null);
    public readonly Texture[] bodyTextures = { new Texture(), new Texture(), new Texture() };
    public readonly Light sun;
    public readonly SpriteRenderer map;
    public readonly gamePlay gamePlay;
    public readonly StopHandlerScript stopHandler;

    public ForestScene(StopHandlerScript.SceneType sceneType = StopHandlerScript.SceneType.Day)
    {
        Add<AdsSDKManager>("AdsSDKManager");
        var soundManager = Add<SoundManager>("SoundManager");
        soundManager.sounds = sounds;
        // music and the manager's audioSource are one AudioSource, so a music sound played by
        // SoundManager sets music.clip.
        soundManager.audioSource = music = soundManager.gameObject.AddComponent<AudioSource>();
        rateDialogue = Add("RateDialogue", false);
        Add<RateUsScript>("RateUs").rateDialogue = rateDialogue;
        var mainCamera = Add("MainCamera");
        mainCamera.AddComponent<AudioListener>();

        controls = Add("GamePlayControls");
        objectiveDialogue = Add("ObjectiveDialogue", false);
        pauseDialogue = Add("PauseDialogue", false);
        levelFail = Add("LevelFail", false);
        watchVideo = Add("WatchVideo", false);
        levelComplete = Add("LevelComplete", false);
        timeText = Add<Text>("TimeText");
        objectiveText = Add<Text>("ObjectiveText");
        failText = Add<Text>("FailText");

        truck = Add("TukTuk", tag: "Bus");
        truck.AddComponent<Rigidbody>();
        // Box first makes a 2-unit cube, then its size becomes 2 by 2 by 4. The box is solid, and
        // its overlaps are reported only because the stop and officer boxes are triggers.
        Box(truck, 2f, false).size = new Vector3(2f, 2f, 4f);
        seats = new[] { Add("Seat1"), Add("Seat2") };
        truck.AddComponent<CheckInScript>().policemen = seats;
        var tukTuk = truck.AddComponent<SelectedTUkTUk>();
        tukTuk.Body = body;
        tukTuk.bodyTexure = bodyTextures;
        arrow = Add("Arrow");

        var lights = truck.AddComponent<LightsManager>();
        lights.headLights = new[] { Add("HeadLight") };
        lights.leftIndicators = new[] { Add("LeftIndicator") };
        lights.rightIndicators = new[] { Add("RightIndicator") };
        lights.headLightOnUI = Add("HeadLightOn");
        lights.headLightOffUI = Add("HeadLightOff");
        lights.leftIndicatorOnUI = Add("LeftIndicatorOn");
        lights.leftIndicatorOffUI = Add("LeftIndicatorOff");
        lights.rightIndicatorOnUI = Add("RightIndicatorOn");
        lights.rightIndicatorOffUI = Add("RightIndicatorOff");

        levels = new[] { Add("Level1"), Add("Level2") };
        gamePlay = Add<gamePlay>("GamePlay");
        gamePlay.trucks = new[] { truck };
        gamePlay.Levels = levels;
        gamePlay.startPoints = new[] { Add("StartPoint1"), Add("StartPoint2", x: 40f) };
        gamePlay.levelTimings = new[] { 300f, 240f };
        gamePlay.PuaseDailogue = pauseDialogue;
        gamePlay.GamePlayControls = controls;
        gamePlay.Levelfail = levelFail;
        gamePlay.objectiveDialogue = objectiveDialogue;
        gamePlay.mainCamera = mainCamera;
        gamePlay.watchVideo = watchVideo;
        gamePlay.timeBarText = timeText;
        gamePlay.objectiveText = objectiveText;

        var handler = Add("StopHandler");
        for (int i = 0; i < stops.Length; i++)
        {
            // Stops sit along z at 20 + 40 * i, so Stop1 is at z 20 and Stop2 at z 60.
            stops[i] = Add("Stop" + (i + 1), z: 20f + 40f * i);
            Box(stops[i], 8f, true);
            var stop = stops[i].AddComponent<destinationScript>();
            stop.parking = parkingImages[i] = Add<Image>("Parking" + (i + 1));
            stop.cameraObject = Add("StopCamera" + (i + 1));
            stop.ParentObject = handler;
            stop.Trucks = new[] { truck };
            stop.gamePlayScript = gamePlay;
            stop.isFinalPoint = i == stops.Length - 1;
            // Stop1 gets one slot per officer (two) and the final stop gets none. The officer loop
            // below fills these slots, so that loop must run after this one.
            stop.people = new GameObject[stop.isFinalPoint ? 0 : officers.Length];
        }
        for (int i = 0; i < officers.Length; i++)
        {
            // The officers stand at x 3 and x 5 on z 20, the same z as Stop1.
            officers[i] = Add("Officer" + (i + 1), x: 3f + 2f * i, z: 20f, tag: "Policeman");
            Box(officers[i], 0.5f, true);
            officers[i].AddComponent<Animation>();
            var walk = officers[i].AddComponent<MoveTowardsTarget>();
            // Walking starts disabled, so MoveTowardsTarget gets no Update until something enables
            // it.
            walk.enabled = false;
            walk.target = truck.transform;
            stops[0].GetComponent<destinationScript>().people[i] = officers[i];
        }

        var policeMan = Add("PoliceManPrefab", tag: "Policeman");
        policeMan.AddComponent<Animation>();
        policeMan.AddComponent<MoveTowardsTarget>().enabled = false;

        stopHandler = handler.AddComponent<StopHandlerScript>();
        stopHandler.SequenceViseStops = stops;
        // The targets follow SequenceViseStops in the same order.
        stopHandler.SequenceViseTarget = new[] { stops[0].transform, stops[1].transform };
        stopHandler.Arrows = new[] { arrow };
        stopHandler.trucks = new[] { truck };
        stopHandler.LevelComplete = levelComplete;
        stopHandler.mainCamera = mainCamera;
        stopHandler.Controls = controls;
        stopHandler.objectiveDialogue = objectiveDialogue;
        stopHandler.objectiveText = objectiveText;
        // One objective string per stop, in stop order.
        stopHandler.ObjectiveString = new[] { "Pick up the officers at the checkpoint", "Take the officers to the police station" };
        stopHandler.sceneType = sceneType;
        // Rain and Snow start inactive and are kept both in this class and in the handler.
        stopHandler.rain = rain = Add("Rain", false);
        stopHandler.Snow = snow = Add("Snow", false);
        stopHandler.dLight = Add("DirectionalLight");
        sun = stopHandler.dLight.AddComponent<Light>();
        stopHandler.map = Add("Map");
        map = stopHandler.map.AddComponent<SpriteRenderer>();
        stopHandler.DayskyBox = daySky;
        stopHandler.NightskyBox = nightSky;
        stopHandler.RainskyBox = rainSky;
        stopHandler.PoliceManPrefab = policeMan;
        // SpawnPosition (4, 60) and PoliceStation (20, 60) share Stop2's z of 60.
        stopHandler.SpawnPositions = new[] { Add("SpawnPosition", x: 4f, z: 60f).transform };
        stopHandler.newTargetToLookAt = new[] { Add("PoliceStation", x: 20f, z: 60f).transform };
    }
}
