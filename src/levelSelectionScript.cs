/*
 * Runs the forest level selection screen. Start shows every lock cover, hides every selection
 * mark, then hides the covers of unlocked levels. The number unlocked is read from
 * "ForestLevelUnlocked", or all levels when "unlockAll" is set. Picking a level saves it as
 * "forestLevelNumber" and marks it. Play loads truck selection. The IAP result "level" unlocks
 * everything. A successful rewarded video plays the locked level saved by lockButton. An ad is
 * shown five seconds after the screen opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DorvaRa;

public class levelSelectionScript : MonoBehaviour
{
    public GameObject[] forestLevels;
    public GameObject[] forestSelectedLevel;

    public GameObject forestLevel;
    public GameObject Loading;

    int totalUnlockedLevel;
    int lockedLevel;
    public GameObject unlockAll;
    public GameObject alertDialouge;
    void OnEnable()
    {
        // Both store callbacks are held only while this component is enabled, and OnDisable
        // removes them.
        AdsSDKManager.InAppResult += AdsSDKManager_InAppResult;
        AdsSDKManager.RewardedVideo += OnWatchVideoSuccessfulFunction;
    }

    private void AdsSDKManager_InAppResult(IAPResult result, string ID)
    {
        // Only the purchase with ID "level" is handled here. Results for other IDs are ignored.
        if (ID.Equals("level"))
        {
            if (result == IAPResult.success)
            {
                PlayerPrefs.SetInt("unlockAll", 1);
                unlockAll.SetActive(false);
                // Storing the level count as unlocked lets checkUnlockLevels remove every lock
                // cover right away.
                PlayerPrefs.SetInt("ForestLevelUnlocked", forestLevels.Length);
                checkUnlockLevels();

            }
        }
    }

    void OnDisable()
    {
        AdsSDKManager.InAppResult -= AdsSDKManager_InAppResult;


        AdsSDKManager.RewardedVideo -= OnWatchVideoSuccessfulFunction;

    }
    void Start()
    {
        Loading.SetActive(false);
        InactiveAllButtons();

        // The ad waits five seconds, if an AdsSDKManager exists.
        StartCoroutine(showAd(5));

        ForestLevelClicked();
        // This must run after InactiveAllButtons, which first turns every lock cover back on.
        checkUnlockLevels();
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
    }


    void checkUnlockLevels()
    {
        totalUnlockedLevel = PlayerPrefs.GetInt("ForestLevelUnlocked", 1);
        if (PlayerPrefs.GetInt("unlockAll", 0) == 1)
        {
            unlockAll.SetActive(false);
            PlayerPrefs.SetInt("ForestLevelUnlocked", forestLevels.Length);
        }
        else
        {
            unlockAll.SetActive(true);
        }
        // The loop hides the lock covers of unlocked levels. With 3 unlocked, covers 0 to 2 are
        // hidden. The length check keeps a stored count above the array size in range.
        for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++)
        {

            forestLevels[i].SetActive(false);
        }

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            SceneManager.LoadScene("MainMenu");
            if (FindObjectOfType<AdsSDKManager>() != null)
            {
                FindObjectOfType<AdsSDKManager>().ShowAdd();
            }
        }
    }
    /// <summary>
    /// Resets the screen: every lock cover is shown, every selection mark is hidden, and the level
    /// panel is closed.
    /// </summary>
    void InactiveAllButtons()
    {

        for (int i = 0; i < forestLevels.Length; i++)
        {

            forestLevels[i].SetActive(true);

        }
        for (int i = 0; i < forestSelectedLevel.Length; i++)
        {

            forestSelectedLevel[i].SetActive(false);

        }

        forestLevel.SetActive(false);
    }

    public void ForestLevelClicked()
    {
        forestLevel.SetActive(true);
    }

    public void BackToModeSelection()
    {
        forestLevel.SetActive(false);
    }
    /// <summary>
    /// The index is 1-based, as gameplay reads it. Picking level 4 marks forestSelectedLevel[3] and
    /// unmarks the others.
    /// </summary>
    public void forestLevelClicked(int index)
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        PlayerPrefs.SetInt("forestLevelNumber", index);
        GameConstant.sceneToLoad = "GamePlayForest";
        for (int i = 0; i < forestSelectedLevel.Length; i++)
        {
            if (i == (index - 1))
            {
                forestSelectedLevel[i].SetActive(true);

            }
            else
            {
                forestSelectedLevel[i].SetActive(false);
            }

        }
    }

    public void Home()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("MainMenu");


        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }

    public void playuttonlicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);
        SceneManager.LoadSceneAsync("TruckSelection");
        // Clearing the flag marks this as a normal play, unlike the rewarded path in
        // OnWatchVideoSuccessfulFunction.
        GameConstant.isRewardedLevel = false;
    }

    public void lockButton(int currentlevel)
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        alertDialouge.SetActive(true);
        // Keeps the locked level so that a successful rewarded video plays it.
        lockedLevel = currentlevel;
    }

    public void LaterBTN()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        alertDialouge.SetActive(false);

    }

    public void WatchVideoClick()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().showRewardVideo();
        }
    }

    /// <summary>
    /// On success, the saved locked level becomes the level to play, and truck selection loads with
    /// the rewarded flag set.
    /// </summary>
    void OnWatchVideoSuccessfulFunction(VideoResult vr)
    {
        if (vr.Equals(VideoResult.success))
        {
            PlayerPrefs.SetInt("forestLevelNumber", lockedLevel);
            GameConstant.isRewardedLevel = true;
            SceneManager.LoadSceneAsync("TruckSelection");
        }
    }

    //In-app
    public void UnlockAll()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        AdsSDKManager sdk = FindObjectOfType<AdsSDKManager>();
        if (sdk != null)
        {
            // The ID "level" must match the check in AdsSDKManager_InAppResult, or the purchase
            // unlocks nothing.
            sdk.BuyInApp("level");
        }
    }

    IEnumerator showAd(float delay)
    {


        yield return new WaitForSeconds(delay);

        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }


}
