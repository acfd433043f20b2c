/*
 * Each frame, orbits this object around target's position on the world up axis at speed degrees
 * per second.
 */
using UnityEngine;


using DG.Tweening;



public class RotateAroundScript : MonoBehaviour {



	public Transform target;

	[SerializeField]

	public float speed = 10;



	void Update(){



		transform.RotateAround(target.position, Vector3.up, speed * Time.deltaTime);

	}



}
