/*
 * When an object tagged Bus enters this trigger, it waits one second, then writes failText into
 * gameFailText and calls gamePlay.GameFail.
 */
using UnityEngine;
using UnityEngine.UI;
public class armyPersonRuin : MonoBehaviour
{
    public gamePlay gamePlayScript;
    public Text gameFailText;
    public string failText = "You Killed a solider.";
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            Invoke("CallGameFail", 1f);
        }
    }
    void CallGameFail()
    {
        gameFailText.text = failText;
        gamePlayScript.GameFail();
    }
}
