/*
 * On Awake, activates one randomly chosen entry of allProbs and deactivates every other entry.
 */
using UnityEngine;




public class ProbsHandlerScript : MonoBehaviour {



	public GameObject[] allProbs;



	void Awake(){

		this.setProps ();

	}



	void setProps(){



		// The integer Range excludes its upper bound, so Obstacle is always a valid index.
		int Obstacle = Random.Range (0, allProbs.Length);



		for (int i = 0; i < allProbs.Length; i++) {



			if (i == Obstacle) {

				allProbs [i].SetActive (true);

			} else {

				allProbs [i].SetActive(false);

			}

		}



	}



}
