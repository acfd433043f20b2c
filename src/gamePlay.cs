/*
 * Runs one gameplay session. Start reads the saved truck and forest level, activates only that
 * truck and level, and places the truck at the level's start point. After OK is pressed,
 * timeChekker ticks every second, counting currentLevelTime down on the timer text and failing at
 * zero. Pause, fail and resume change the truck's kinematic flag, the controls and Time.timeScale
 * together. A successful rewarded video restarts play with 30 seconds. destinationScript clears
 * the static isTimeStarted flag and cancels the timer when a stop is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DorvaRa;
using System;

public class gamePlay : MonoBehaviour
{
    public bool FreeMode;
    public GameObject[] startPoints;
    public GameObject[] Levels;
    public GameObject[] trucks;


    public float[] levelTimings;

    public GameObject PuaseDailogue;
    public GameObject GamePlayControls;
    public GameObject Levelfail;
    public GameObject objectiveDialogue;
    public GameObject mainCamera;
    public GameObject watchVideo;
    public Text timeBarText;
    public Text objectiveText;


    public int selectedTruckNumber = 1;

    public int levelNumber = 2;
    public float currentLevelTime = 300f;
    int currentLevel;
    public bool isTestingModeOn;
    public static bool  isTimeStarted;
   
    void OnEnable()
    {
        AdsSDKManager.RewardedVideo += WatchVideoSuccess;
       
    }
    void OnDisable()
    {

        AdsSDKManager.RewardedVideo -= WatchVideoSuccess;
    }
    // Start is called before the first frame update
    void Start()
    {
        isTimeStarted = false;
        selectedTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
       
        currentLevel = PlayerPrefs.GetInt("forestLevelNumber", 1);
        mainCamera.GetComponent<AudioListener>().enabled = true;

        if (isTestingModeOn)
        {
            // Testing mode ignores the saved level and uses the levelNumber set in the inspector.
            currentLevel = levelNumber;
        }
        // Free mode skips the objective dialogue and shows the driving controls at once.
        if (FreeMode)
        {
            GamePlayControls.SetActive(true);
            objectiveDialogue.SetActive(false);
        }
        else
        {
            GamePlayControls.SetActive(false);
            objectiveDialogue.SetActive(true);
        }

        for (int i = 0; i < trucks.Length; i++)
        {
            if (i == selectedTruckNumber - 1)
            {
                trucks[i].SetActive(true);
                // The truck stays kinematic, and so cannot move, until okButtonClicked releases
                // it.
                trucks[i].GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                trucks[i].SetActive(false);
            }

        }
        Debug.Log("current level number " + currentLevel);

        // Levels are 1-based: level 3 uses levelTimings[2], startPoints[2] and Levels[2]. These
        // arrays must be at least as long as the highest level.
        currentLevelTime = levelTimings[currentLevel - 1];

        trucks[selectedTruckNumber - 1].transform.position = startPoints[currentLevel - 1].transform.position;
        trucks[selectedTruckNumber - 1].transform.eulerAngles = startPoints[currentLevel - 1].transform.eulerAngles;

        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == currentLevel - 1)
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }

        }
        watchVideo.SetActive(false);
        SoundManager.PlaySound(SoundManager.NameOfSounds.GamePlay);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            // Time scale is reset because Escape may be pressed while the game is paused or failed
            // at scale 0.
            Time.timeScale = 1f;
            SceneManager.LoadSceneAsync("TruckSelection");
            AdsSDKManager adsSDK = FindObjectOfType<AdsSDKManager>();
            if (adsSDK != null)
            {
                adsSDK.ShowAdd();
            }


        }
    }
    public void puaseButtonClicked()
    {
        // Pausing freezes the truck and sets the time scale to 0. ResumeButtonClicked undoes both.
        trucks[selectedTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = true;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        GamePlayControls.SetActive(false);
        PuaseDailogue.SetActive(true);
        AdsSDKManager sdk = FindObjectOfType<AdsSDKManager>();
        if (sdk != null)
        {
            sdk.ShowAdd();
        }
        Time.timeScale = 0;

    }
    public void timeChekker()
    {
        // At zero or below, the timer shows 00:00, offers the watch-video button, and fails the
        // level.
        if (currentLevelTime <= 0)
        {

            timeBarText.text = FormatSeconds(0f);

            watchVideo.SetActive(true);


            GameFail();
        }
        else
        {
            // The post-decrement shows the current value and then lowers it. With 90 the text
            // reads "01:30", and the next tick uses 89.
            timeBarText.text = FormatSeconds(currentLevelTime--);
        }

    }
    public void GameFail()
    {

        SoundManager.PlaySound(SoundManager.NameOfSounds.LevelFail);
        trucks[selectedTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = true;

        // Cancelling the repeating tick stops timeChekker from calling GameFail again each second.
        CancelInvoke("timeChekker");
        Levelfail.SetActive(true);
        GamePlayControls.SetActive(false);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
        Time.timeScale = 0;

    }
    void WatchVideoSuccess(VideoResult vr)
    {
        // Only a successful video result restores play. Any other result leaves the fail screen
        // up.
        if (vr.Equals(VideoResult.success))
        {
            mainCamera.GetComponent<AudioListener>().enabled = true;
            // The old tick is cancelled before InvokeRepeating, so two timers never run at once.
            CancelInvoke("timeChekker");

            Levelfail.SetActive(false);
            GamePlayControls.SetActive(true);
            Time.timeScale = 1f;
            // The extra time is 30 seconds, and the first tick runs at once because the start
            // delay is 0.
            currentLevelTime = 30f;
            InvokeRepeating("timeChekker", 0, 1f);

            watchVideo.SetActive(false);
            trucks[selectedTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = false;
        }
    }
    public void ResumeButtonClicked()
    {

        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        GamePlayControls.SetActive(true);
        PuaseDailogue.SetActive(false);
        // Releasing the truck reverses the freeze set by puaseButtonClicked.
        trucks[selectedTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = false;
    }
    public void restartFreeMode()
    {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("FreeMode");
    }
    public void restart()
    {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // The scene comes from GameConstant.sceneToLoad, which level selection sets to
        // "GamePlayForest" when a level is picked.
        SceneManager.LoadScene(GameConstant.sceneToLoad);
    }

    public void Home()
    {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("MainMenu");
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }

    public void Next()
    {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("LevelSelection");
    }
    string FormatSeconds(float elapsed)
    {
        // The time is converted to hundredths before it is split. For example, 125 seconds gives
        // 12500, which becomes minutes 2 and seconds 5, shown as "02:05".
        int centi = (int)(elapsed * 100.0f);
        int minutes = centi / (60 * 100);
        int seconds = (centi % (60 * 100)) / 100;
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void okButtonClicked()
    {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        objectiveDialogue.SetActive(false);
        GamePlayControls.SetActive(true);
        // The flag stops a second press of OK from starting another repeating timer.
        if (!isTimeStarted)
        {
            isTimeStarted = true;
            InvokeRepeating("timeChekker", 0, 1f);
        }
        trucks[selectedTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = false;
    }
    public void WatchVideoToHavetime()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            // The result comes back through the RewardedVideo event, which WatchVideoSuccess
            // handles.
            FindObjectOfType<AdsSDKManager>().showRewardVideo();
        }

    }

}
