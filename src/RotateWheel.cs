using UnityEngine;




public class RotateWheel : MonoBehaviour {



	public float speed = 500;



	void Update(){

		// The angle advances by speed times frame time, negated. For example, 500 at 0.02 s turns
		// the wheel -10 degrees each frame.
		this.gameObject.transform.Rotate (new Vector3 (-1*speed*Time.deltaTime, 0, 0));

	}

}
