/*
 * While a Traffic-tagged object with a NavMeshAgent stays in this trigger, the agent is sent
 * toward nextPoint. nextPoint's BoxCollider is switched off at the same time, and enableCollider
 * turns it back on one second later.
 */
using UnityEngine;

using System.Collections;

using System;



public class NextDestination : MonoBehaviour {



	public GameObject nextPoint;



	void OnTriggerStay(Collider other){

		

		if (other.gameObject.tag.Equals ("Traffic")) {



			if (other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> () != null) {



				other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().SetDestination (nextPoint.transform.position);

				nextPoint.GetComponent<BoxCollider> ().enabled = false;

				StartCoroutine (enableCollider (1));



			}

		} 

	}



	IEnumerator enableCollider(float delay){

		yield return new WaitForSeconds (delay);

		nextPoint.GetComponent<BoxCollider> ().enabled = true;

	}

}
