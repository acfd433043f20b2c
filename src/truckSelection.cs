/*
 * Runs a vehicle selection screen that shows one truck at a time from an array, with its stat
 * bars, and gates play behind a cash purchase. Unlock state comes from the PlayerPrefs keys
 * "Truck1" to "TruckN" and is copied into lockStatus, which showSelectedTruck reads to choose
 * between the buy dialogue and the play button. Buying a truck or finishing a rewarded video
 * changes the stored cash and refreshes the cash label. Selecting a truck stores its one-based
 * number and loads the gameplay scene, and ads are requested after a delay on start and when
 * escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DorvaRa;
using System.Collections;

public class truckSelection : MonoBehaviour {

    public GameObject[] trucks;
    /// <summary>
    /// Index into trucks and into every parallel per-truck array; the left and right buttons wrap
    /// it at both ends.
    /// </summary>
    public int selectedTruck =0;


    public Image speedBar;
    public Image brakeBar;
    public Image AccelerationBar;
    public Image stabilityBar;

    /// <summary>
    /// Each value goes straight into Image.fillAmount, so it should lie in 0..1; these arrays need
    /// at least trucks.Length entries or indexing throws.
    /// </summary>
    public float[] speed = new float[5];
    public float[] brake = new float[5];
    public float[] acceleration = new float[5];
    public float[] stability = new float[5];

    public GameObject Loading;
    public Text CashText;
    public GameObject BuyDialogue;
    public GameObject BuyButton;
    public GameObject PlayButton;
    public Text CostText;

    public int[] cost = new int[5];

    /// <summary>
    /// True means locked; checkLockStatus rebuilds this from PlayerPrefs, and the array itself is
    /// never saved.
    /// </summary>
    public bool[] lockStatus = new bool[5];

    bool isRewarded = false;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling into a
    /// disabled screen.
    /// </summary>
    void OnEnable()
    {
        AdsSDKManager.RewardedVideo += OnWatchVideoSuccessfulFunction;
    }

    void OnDisable()
    {
        AdsSDKManager.RewardedVideo -= OnWatchVideoSuccessfulFunction;
    }
    // Use this for initialization
    void Start () {
        Loading.SetActive(false);
        // Must run before showSelectedTruck, which reads lockStatus to pick the buy dialogue or
        // the play button.
        checkLockStatus();
        showSelectedTruck(selectedTruck);
        UpdateCashBar();
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
        StartCoroutine(showAd(5f));
    }

  
    // Update is called once per frame
    void Update () {
        if(Input.GetKeyDown("escape"))
        {
            Debug.Log("Escape button pressed and game is quit ");
            SceneManager.LoadScene("LevelSelection");

            if (FindObjectOfType<AdsSDKManager>() != null)
            {
                FindObjectOfType<AdsSDKManager>().ShowAdd();
            }
        }
    }

    public void LeftButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
     
        // Wraps backwards, so with five trucks index 0 becomes 4.
        selectedTruck--;
        if (selectedTruck < 0)
        {
            selectedTruck = trucks.Length - 1;
        }

        showSelectedTruck(selectedTruck);
    }

    public void SelectButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);
        // Stored one-based, so truck index 2 is saved as 3; GameConstant gets the same value.
        PlayerPrefs.SetInt("TextureID", selectedTruck + 1);
        PlayerPrefs.SetInt("SelectedTruck", 1);
        SceneManager.LoadSceneAsync("GamePlayForest");
        GameConstant.selectedTukTuk = selectedTruck+1;
    }

    public void Home()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("LevelSelection");
    }

    public void RightButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
    
        selectedTruck++;
        // Wraps forwards, so with five trucks index 4 becomes 0.
        if (selectedTruck == trucks.Length)
        {
            selectedTruck = 0;
        }

        showSelectedTruck(selectedTruck);
    }
    /// <summary>
    /// Turns on only the truck at index, hides the rest, then fills the stat bars for that index.
    /// </summary>
    void showSelectedTruck(int index)
    {
        for (int i = 0; i < trucks.Length; i++)
        {
            if (i == index)
            {
                trucks[i].SetActive(true);

                if (lockStatus[i])
                {
                    showBuyDialogue();
                }
                else
                {
                    hideBuyDialogue();
                }
                }
            else
            {
                trucks[i].SetActive(false);
            }

        }
        SetStates(index);
    }

    public void SetStates(int i)
    {
        speedBar.fillAmount = speed[i];
        AccelerationBar.fillAmount = acceleration[i];
        brakeBar.fillAmount = brake[i];
        stabilityBar.fillAmount = stability[i];
    }
    void checkLockStatus()
    {

        // Writes the first truck's key on every run, so it is always unlocked and at least one
        // truck is playable.
        PlayerPrefs.SetInt("Truck1", 1);
        int _status = 0;
        string _Item = "Truck";
        for (int i = 0; i < trucks.Length; i++)
        {
            _Item = "Truck" + (i + 1);
            _status = PlayerPrefs.GetInt(_Item, 0);
            if (_status == 1)
            {
                lockStatus[i] = false;
            }
            else
            {
                lockStatus[i] = true;
            }
        }
    }

    public  void BuyButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        int _cash = PlayerPrefs.GetInt("Cash", 0);
        int _cost = cost[selectedTruck];

        // When cash is short nothing happens and the dialogue stays open; for example, cash 500
        // and cost 300 store 200 and unlock the truck.
        if (_cash >= _cost)
        {
            _cash = _cash - _cost;
            PlayerPrefs.SetInt("Truck" + (selectedTruck + 1), 1);
            PlayerPrefs.SetInt("Cash", _cash);
            UpdateCashBar();
            // Rereading the keys after writing one makes later showSelectedTruck calls treat this
            // truck as owned.
            checkLockStatus();
            hideBuyDialogue();
            
           
        }

    }

    void UpdateCashBar()
    {
        CashText.text = PlayerPrefs.GetInt("Cash", 0).ToString()+ "$" ;
    }

    void showBuyDialogue()
    {
        // Reads selectedTruck, not showSelectedTruck's index; every shown caller passes
        // selectedTruck, so the two match.
        CostText.text = cost[selectedTruck].ToString()+ "$";
        BuyButton.SetActive(true);
        BuyDialogue.SetActive(true);
        PlayButton.SetActive(false);
    }

    void hideBuyDialogue()
    {
        BuyButton.SetActive(false);
        BuyDialogue.SetActive(false);
        PlayButton.SetActive(true);
    }

    public void WatchVideoClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().showRewardVideo();
        }

    }

    void OnWatchVideoSuccessfulFunction(VideoResult vr)
    {
        // Only a success result adds 200 cash; for example, 150 becomes 350.
        if (vr.Equals(VideoResult.success))
        {
            isRewarded = true;
            int _cash = PlayerPrefs.GetInt("Cash", 0);
            _cash = _cash + 200;

            PlayerPrefs.SetInt("Cash", _cash);
            UpdateCashBar();
            StartCoroutine(setRewardedFlag(10f));
        }
    }

    

    /// <summary>
    /// Clears isRewarded after delay seconds; the reward handler uses 10.
    /// </summary>
    IEnumerator setRewardedFlag(float delay)
    {
        yield return new WaitForSeconds(delay);
        isRewarded = false;
    }

    /// <summary>
    /// Waits delay seconds, then requests an ad if an AdsSDKManager exists; Start passes 5.
    /// </summary>
    IEnumerator showAd(float delay)
    {
       yield return new WaitForSeconds(delay);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }
}
