using UnityEngine;

/// <summary>
/// Holds the rate dialogue of the scene; StopHandlerScript shows it on every 2nd completion.
/// </summary>
public class RateUsScript : MonoBehaviour
{
    public GameObject rateDialogue;

    public static void ShowRateDailogue()
    {
        RateUsScript rateUs = FindObjectOfType<RateUsScript>();
        if (rateUs != null)
        {
            rateUs.rateDialogue.SetActive(true);
        }
    }
}
