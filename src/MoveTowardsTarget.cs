/*
 * Moves this object forward at speed units per second each frame while turning it to face target,
 * which OnEnable picks from allTargets when standing is set.
 */
using UnityEngine;


using DG.Tweening;



public class MoveTowardsTarget : MonoBehaviour {



	public Transform[] allTargets;

	public Transform target;



	public bool standing;



	public float speed = 1;



	void OnEnable(){



		if (standing) {



			int SelectedTruck = PlayerPrefs.GetInt ("SelectedTruck", 1);



			// Saved truck numbers start at 1 and default to 1, so truck 1 uses allTargets[0].
			target = allTargets [SelectedTruck - 1];



		}

	}



	void Update () {

		transform.Translate (Vector3.forward * Time.deltaTime * speed);

		Vector3.MoveTowards (this.gameObject.transform.position, target.position, 100);

		transform.LookAt (target);



	}



}
