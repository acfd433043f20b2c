/*
 * When a Bus-tagged object enters this trigger, waits half a second, then shows a safe-driving
 * fail message and calls gamePlayScript.GameFail.
 */
using UnityEngine;


using UnityEngine.UI;



public class waterScript : MonoBehaviour {

	public gamePlay gamePlayScript;

	public Text gameFailText;

	void OnTriggerEnter(Collider other){

		

		if (other.gameObject.tag.Equals ("Bus")) {



			Debug.Log("in trigger for water  ");

			Invoke ("CallGameFail", 0.5f);

		}

	}



	void CallGameFail(){

		gameFailText.text = "Drive Safe! , Sharp turns took many lives.  ";

		gamePlayScript.GameFail ();

	}

}
