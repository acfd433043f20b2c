/*
 * Handles a parking stop. While the Bus stays in the trigger, a radial image fills up. When it is
 * full, the truck is frozen, the controls are hidden, the stop camera is shown, and each person in
 * people starts walking. For a stop that is not final, a coroutine waits until CheckInScript has
 * counted every person in, adds that count to the running total, and restores the controls. For
 * every stop, the level timer is then stopped and the parent StopHandlerScript activates the next
 * spot. Other code can reset the fill image through the static ResetParkingImage delegate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class destinationScript : MonoBehaviour
{
    public Image parking;
    public GameObject cameraObject;
    public GameObject ParentObject;
    public GameObject[] people;
    public GameObject[] Trucks;
    public string[] clapAnimName;
    public gamePlay gamePlayScript;
    public bool isParkingFill;
    public bool isFinalPoint;
    int currentTruckNumber;
    public delegate void resetimage();
    public static resetimage ResetParkingImage;
    void OnEnable()
    {
        ResetParkingImage += resetParkingImage;
    }
    void OnDisable()
    {
        ResetParkingImage -= resetParkingImage;
    }
    void Awake()
    {
        // The fill starts empty and the stop camera starts hidden. The truck number is read once
        // here, so Trucks must be indexed by the same 1-based selection.
        parking.fillAmount = 0;
        parking.gameObject.SetActive(true);
        cameraObject.SetActive(false);
        currentTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
    }

    void resetParkingImage()
    {
        parking.fillAmount = 0;
        parking.gameObject.SetActive(true);
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            if (parking.fillAmount < 1f && !isParkingFill)
            {
                // The fill rises by 0.25 per second, so the Bus must stay inside for about 4
                // seconds to fill it from 0 to 1.
                parking.fillAmount += Time.deltaTime * 0.25f;
            }
            else if (!isParkingFill)
            {
                // Setting isParkingFill first makes SwapSpots run only once, even though
                // OnTriggerStay keeps firing.
                isParkingFill = true;
                SwapSpots();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            // Leaving the trigger before it fills throws away the progress.
            parking.fillAmount = 0f;
        }
    }
    public void SwapSpots()
    {
        parking.gameObject.SetActive(false);

        Trucks[currentTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = true; //  stop truck

        gamePlayScript.GamePlayControls.SetActive(false);

        cameraObject.SetActive(true);

        for (int i = 0; i < people.Length; i++) //  start police man movement
        {
            // People start one at a time, one second apart. With three people, the delays are 0, 1
            // and 2 seconds.
            StartCoroutine(StartMoving(i * 1, i));
        }

        StartCoroutine(SwapPoints(0f));
    }

    IEnumerator SwapPoints(float delay)
    {
        if (!isFinalPoint)
        {
            Debug.Log("waiting for pilice man  ");

            // CheckInScript raises policeCountOnPoint as each person arrives, so this wait ends
            // only when all of people have checked in.
            yield return new WaitUntil(() => GameConstant.policeCountOnPoint == people.Length);

            // Adding this stop's count to the total moves where the next stop's seats begin.
            GameConstant.totalPoliceMen += GameConstant.policeCountOnPoint;

            Debug.Log("wait is over  ");
            cameraObject.SetActive(false);
            gamePlayScript.GamePlayControls.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
        // Clearing isTimeStarted and cancelling timeChekker stops the level timer, so
        // okButtonClicked can start it again later.
        gamePlay.isTimeStarted = false;
        gamePlayScript.CancelInvoke("timeChekker");
        ParentObject.GetComponent<StopHandlerScript>().ActivateNewSpot();
        Debug.Log("activated new point ");
    }
    IEnumerator StartMoving(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        people[index].GetComponent<MoveTowardsTarget>().enabled = true;
        people[index].GetComponent<Animation>().Play("walk");
    }
}
