using UnityEngine;




public class RotateWheel : MonoBehaviour {



	public float speed = 500;



	void Update(){

		// The angle is speed times frame time, negated. For example, 500 at 0.02 s gives -10
		// degrees.
		this.gameObject.transform.localEulerAngles = new Vector3 (-1*speed*Time.deltaTime, 0, 0);

	}

}
