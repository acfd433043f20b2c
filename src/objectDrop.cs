/*
 * When this trigger meets something tagged Earth, waits one second, then shows failText in
 * gameFailText and calls gamePlayScript.GameFail.
 */
using UnityEngine;


using UnityEngine.UI;

using Stores.WeChat;

using BeeAdsSDK;



public class objectDrop : MonoBehaviour {



	public gamePlay gamePlayScript;

	public Text gameFailText;



	public string failText = "You dropped the Important weapons ";



	void OnTriggerEnter(Collider other){

		



		if (other.gameObject.tag.Equals ("Earth")) {

			Invoke ("CallGameFail", 1f);

		}

	}



	void CallGameFail(){

		gameFailText.text = failText;

		gamePlayScript.GameFail ();

	}

}
