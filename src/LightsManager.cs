/*
 * Drives the head light and indicators of the truck chosen in PlayerPrefs, together with their
 * on/off UI buttons. Start picks that truck's light objects and switches all of them off. Each
 * public function is a button handler that plays the button sound, swaps which of the paired
 * On/Off buttons is visible, and sets the light object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightsManager : MonoBehaviour
{
    public GameObject[] headLights;
    public GameObject[] leftIndicators;
    public GameObject[] rightIndicators;

    GameObject headLight;
    GameObject leftIndicator;
    GameObject rightIndicator;

    public GameObject leftIndicatorOnUI;
    public GameObject leftIndicatorOffUI;

    public GameObject rightIndicatorOnUI;
    public GameObject rightIndicatorOffUI;

    public GameObject headLightOnUI;
    public GameObject headLightOffUI;
    // Start is called before the first frame update
    void Start()
    {
        // Truck numbers are 1-based. Truck 2 uses element 1 of each light array, so all three
        // arrays must line up by truck.
        int index = PlayerPrefs.GetInt("SelectedTruck", 1);

        headLight = headLights[index - 1];
        leftIndicator = leftIndicators[index - 1];
        rightIndicator = rightIndicators[index - 1];

        // These off calls set the starting UI state, and each one also plays the button sound.
        leftIndicatorOffFunction();
        rightIndicatorOffFunction();
        headLightOffFunction();
    }

    public void leftIndicatorOnFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // Switching one indicator on first switches the other one off, so at most one indicator is
        // lit at a time.
        rightIndicatorOffFunction();
        // While a light is on, its Off button is the one shown; the Off handler swaps the buttons
        // back.
        leftIndicatorOffUI.SetActive(true);
        leftIndicatorOnUI.SetActive(false);

        leftIndicator.SetActive(true);
    }
    public void leftIndicatorOffFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        leftIndicatorOffUI.SetActive(false);
        leftIndicatorOnUI.SetActive(true);

        leftIndicator.SetActive(false);
    }
    public void rightIndicatorOnFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        leftIndicatorOffFunction();
        rightIndicatorOffUI.SetActive(true);
        rightIndicatorOnUI.SetActive(false);

        rightIndicator.SetActive(true);
    }
    public void rightIndicatorOffFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        rightIndicatorOffUI.SetActive(false);
        rightIndicatorOnUI.SetActive(true);

        rightIndicator.SetActive(false);
    }

    public void headLightOnFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        headLightOffUI.SetActive(true);
        headLightOnUI.SetActive(false);

        headLight.SetActive(true);
    }
    public void headLightOffFunction()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        headLightOffUI.SetActive(false);
        headLightOnUI.SetActive(true);

        headLight.SetActive(false);
    }
}
