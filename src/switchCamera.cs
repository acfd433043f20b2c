/*
 * When a Bus-tagged object enters, hides otherSideCollider for 25 seconds and shows
 * changeCameraButton, with its Animator on, for 5 seconds.
 */
using UnityEngine;

using System.Collections;



public class switchCamera : MonoBehaviour {



	public GameObject changeCameraButton;

	public GameObject otherSideCollider;



	void OnTriggerEnter(Collider other){



		if (other.gameObject.tag.Equals("Bus")) {

			// Stopping coroutines from an earlier entry makes each new entry restart both
			// countdowns, so an old timer cannot end them early.
			StopAllCoroutines ();

			otherSideCollider.SetActive (false);

			changeCameraButton.SetActive (true);

			StartCoroutine (activateOtherSideCollider (25));

			changeCameraButton.GetComponent<Animator> ().enabled = true;

			StartCoroutine (HideCamButton (5));

		}



	}

	IEnumerator activateOtherSideCollider(float delay){

		yield return new WaitForSeconds (delay);

		otherSideCollider.SetActive (true); 

	}

	IEnumerator HideCamButton(float delay){

		yield return new WaitForSeconds (delay);

		changeCameraButton.SetActive (false); 

	}







}
