using UnityEngine;




public class trafficHandler : MonoBehaviour {



	public GameObject[] trucks;



	private Transform target;



	private SWS.splineMove sm;

	private float distance;

	private bool isPaused;



	void Start () {

		// SelectedTruck is 1-based, so truck 1 is trucks[0].
		int SelectedTruck = PlayerPrefs.GetInt ("SelectedTruck", 1);

		target = trucks [SelectedTruck - 1].transform;



		sm = this.gameObject.GetComponent<SWS.splineMove> ();

	}



	void Update () {



		distance = Vector3.Distance (target.position, gameObject.transform.position);



		// Within 20 units of the player's truck the spline mover is paused every frame. isPaused
		// makes Resume run once, right after leaving that range.
		if (distance < 20.0f) {

			sm.Pause (0.0f);

			isPaused = true;



		} else if (isPaused) {

			isPaused = false;

			sm.Resume();

		}



	}



}
