/*
 * While a Traffic-tagged object stays in this trigger, sets its X rotation to x_Axis_Val and
 * copies its Y and Z rotation from this trigger's own.
 */
using UnityEngine;




public class setXAxisForNavMesh : MonoBehaviour {



	public float x_Axis_Val = 345;



	void OnTriggerStay(Collider other){



		if (other.gameObject.tag.Equals ("Traffic")) {



			Debug.Log ("settle x direction ");

			other.gameObject.transform.eulerAngles = new Vector3 (x_Axis_Val, this.gameObject.transform.eulerAngles.y, this.gameObject.transform.eulerAngles.z);



		}



	}



}
