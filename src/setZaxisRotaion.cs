/*
 * Starting in Awake, zeroes this object's Z rotation at once and then every five seconds, keeping
 * X and Y.
 */
using UnityEngine;




public class setZaxisRotaion : MonoBehaviour {





	void Awake () {

		InvokeRepeating ("setRotaionZ", 0, 5);

		

	}



	void setRotaionZ(){

		this.gameObject.transform.eulerAngles = new Vector3 (this.gameObject.transform.eulerAngles.x, this.gameObject.transform.eulerAngles.y, 0);

	}



}
