using UnityEngine;

public class rotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Scaled by deltaTime so the spin runs at 5 degrees per second about world up, whatever
		// the frame rate.
		transform.Rotate (Vector3.up * Time.deltaTime*5f, Space.World);
		
	}
}
