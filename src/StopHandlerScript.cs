/*
 * Runs a level as an ordered series of stops. Awake applies the chosen weather and lighting, shows
 * the first stop and its objective, and picks the spawn point and look target for the saved truck.
 * Each frame, the selected truck's arrow points at the current stop's target. ActivateNewSpot
 * either shows the next stop or, after the last one, spawns GameConstant.totalPoliceMen walkers.
 * Five seconds after that it calls showGameOver, which pays cash, advances forest progress and may
 * prompt for a rating.
 */
using UnityEngine;

using System.Collections;

using System;

using UnityEngine.UI;

using DG.Tweening;

using Stores.WeChat;

using BeeAdsSDK;



public class StopHandlerScript : MonoBehaviour {



	public GameObject[] SequenceViseStops;

	public Transform[] SequenceViseTarget;

	/// <summary>
	/// Arrows, trucks, SpawnPositions and newTargetToLookAt are all indexed by saved truck number
	/// minus one.
	/// </summary>
	public  GameObject[] Arrows;

	public GameObject[] trucks;



	public GameObject LevelComplete;

	public GameObject mainCamera;



	public GameObject Controls;



	public GameObject objectiveDialogue;

	public Text objectiveText;



	public string[] ObjectiveString;



	public enum SceneType{ Day,Night,Rainy,RainyNight,Snow}



	public SceneType sceneType;



	//scenes 



	public GameObject rain;

	public GameObject Snow;

	public GameObject dLight;

	public GameObject map;

	public Material DayskyBox;

	public Material NightskyBox;

	public Material RainskyBox;



	//differnt spawning of police man

	public GameObject PoliceManPrefab;

	public Transform[] newTargetToLookAt;

	public Transform[] SpawnPositions;

	private Transform newTarget;

	private Transform SpawnPosition;

	private int currentTruckNumber;

	/// <summary>
	/// currentIndex is static, so it is shared by every instance and outlives the scene. Awake sets
	/// it back to 0 before the first stop is shown.
	/// </summary>
	private static int currentIndex = 0;

	void Awake(){

		currentIndex = 0;



		switch (sceneType) {



		case SceneType.Day:

			DayScene ();

			break;



		case SceneType.Night:

			NightScene ();

			break;



		case SceneType.Rainy:

			RainyScene ();

			break;



		case SceneType.Snow:

			SnowyScene ();

			break;



		case SceneType.RainyNight:

			RainyNightScene ();

			break;

		}



		// With no stops, nothing is shown, and the check in Update keeps the arrow from being
		// aimed.
		if (SequenceViseStops.Length > 0) {

			ActivateCurrentStop (currentIndex);

		}



		// The saved truck number defaults to 1, so truck 1 uses element 0 of each per-truck array.
		currentTruckNumber = PlayerPrefs.GetInt ("SelectedTruck", 1);

		SpawnPosition = SpawnPositions [currentTruckNumber - 1];



		newTarget = newTargetToLookAt [currentTruckNumber - 1]; 

				

		GameConstant.totalPoliceMen = 0;



	}



	void Update(){

		// After the last stop, currentIndex equals the stop count, and this check keeps it from
		// indexing past the end.
		if (SequenceViseStops.Length > currentIndex) {



			Arrows [currentTruckNumber-1].transform.LookAt (SequenceViseTarget [currentIndex]);

		}

	}



	void ActivateCurrentStop(int index){

		for (int i = 0; i < SequenceViseStops.Length; i++) {



			if (i == index) {

				SequenceViseStops [i].SetActive (true);

				objectiveText.text = ObjectiveString [i];

			} else {

				SequenceViseStops [i].SetActive (false);

			}



		}



		GameConstant.policeCountOnPoint = 0;



		objectiveDialogue.SetActive (true);

		if (destinationScript.ResetParkingImage != null) {

			destinationScript.ResetParkingImage ();

		}

	}



	public void ActivateNewSpot(){



		// The index is incremented before it is checked. Example: with 3 stops, the second call
		// shows stop index 2, and the third call makes the index 3, which takes the completion
		// branch.
		currentIndex++;



		if (SequenceViseStops.Length > currentIndex) {



			StartCoroutine (showAd (2));

			ActivateCurrentStop (currentIndex);



			trucks [currentTruckNumber - 1].GetComponent<Rigidbody> ().isKinematic = false;

			Debug.Log ("activating new point ");

		} else {

			Debug.Log ("game completed  ");

			StartCoroutine (SpawanPoliceMen());

		}

	}



	/// <summary>
	/// Each walker starts at SpawnPosition, heads to newTarget at speed 1 and plays walk. The wait
	/// after walker i is i*0.3 s, so the gaps are 0, 0.3, 0.6 s and so on.
	/// </summary>
	IEnumerator SpawanPoliceMen(){



		yield return new WaitForSeconds (0);



		for (int i = 0; i < GameConstant.totalPoliceMen; i++) {



			GameObject policeMan = Instantiate (PoliceManPrefab, SpawnPosition.position, Quaternion.identity) as GameObject;



			policeMan.GetComponent<MoveTowardsTarget> ().enabled = true;

			policeMan.GetComponent<MoveTowardsTarget> ().target = newTarget;

			policeMan.GetComponent<MoveTowardsTarget> ().speed = 1;

			CheckInScript.DisablePoliceMan (i + 1);

            policeMan.GetComponent<Animation>().Play("walk");

			yield return new WaitForSeconds (i*0.3f); 

		}



        // When totalPoliceMen is 0 the loop is skipped, so game over comes 5 s after the last
        // stop.
        yield return new WaitForSeconds(5);

        showGameOver();

	}



	public void showGameOver(){



		SoundManager.PlaySound (SoundManager.NameOfSounds.LevelComplete);



		Controls.SetActive (false);

		mainCamera.GetComponent<AudioListener> ().enabled = false;

		LevelComplete.SetActive (true);



		int Cash = PlayerPrefs.GetInt ("Cash", 0);

		Cash += 500;

		PlayerPrefs.SetInt ("Cash", Cash);



		// Forest progress moves only in GamePlayForest outside rewarded levels. Example: level 3
		// with 3 unlocked saves level 4 and unlocks 4. Level 1 with 3 unlocked saves level 2 and
		// leaves the unlocked count at 3.
		if (GameConstant.sceneToLoad.Equals ("GamePlayForest") && GameConstant.isRewardedLevel == false) {



			int LevelUnlocked = PlayerPrefs.GetInt ("ForestLevelUnlocked",1);



			Debug.Log("working unlock levels are  "+LevelUnlocked);



			int CurrentLevelNumber = PlayerPrefs.GetInt ("forestLevelNumber",1);



			Debug.Log("current level number in destination script   "+CurrentLevelNumber);



			CurrentLevelNumber++;



			if (CurrentLevelNumber > LevelUnlocked) {



				Debug.Log ("working ");

				PlayerPrefs.SetInt ("ForestLevelUnlocked", CurrentLevelNumber);

			}

			PlayerPrefs.SetInt ("forestLevelNumber", CurrentLevelNumber);

		}





		int RateCount = PlayerPrefs.GetInt ("RateCountGP", 0);

		RateCount++;

		// The saved count starts at 0, so the rating prompt appears on completions 2, 4, 6 and so
		// on.
		if (RateCount%2 == 0) {

			RateUsScript.ShowRateDailogue ();

		}



		PlayerPrefs.SetInt ("RateCountGP", RateCount);



		StartCoroutine (showAd (2));



	}





	private void DayScene(){

		Debug.Log ("Starting DayScene sceneType ");



		dLight.GetComponent<Light> ().color = new Color (214.0f / 255.0f, 227.0f / 255.0f, 251.0f / 255.0f, 255.0f / 255.0f);

		map.GetComponent<SpriteRenderer> ().color = Color.black;

		RenderSettings.skybox = DayskyBox;

	}



	private void NightScene(){

		Debug.Log ("Starting NightScene sceneType ");

		dLight.GetComponent<Light> ().color = new Color (10.0f / 255.0f, 19.0f / 255.0f, 36.0f / 255.0f, 255.0f / 255.0f);



		RenderSettings.ambientLight = new Color (56.0f / 255.0f, 78.0f / 255.0f, 114.0f / 255.0f, 255.0f / 255.0f);



		map.GetComponent<SpriteRenderer> ().color = Color.white;



		RenderSettings.skybox = NightskyBox;

	}



	private void RainyScene(){

		Debug.Log ("Starting RainyScene sceneType ");

		rain.SetActive (true);

		dLight.GetComponent<Light> ().color = new Color (91.0f / 255.0f, 117.0f / 255.0f, 169.0f / 255.0f, 255.0f / 255.0f);



		map.GetComponent<SpriteRenderer> ().color = Color.cyan;

		RenderSettings.skybox = RainskyBox;

	}



	/// <summary>
	/// Snow uses the same light colour, cyan map tint and skybox as Rainy, but enables Snow instead
	/// of rain.
	/// </summary>
	private void SnowyScene(){

		Debug.Log ("Starting SnowyScene sceneType ");

		Snow.SetActive (true);



		dLight.GetComponent<Light> ().color = new Color (91.0f / 255.0f, 117.0f / 255.0f, 169.0f / 255.0f, 255.0f / 255.0f);



		map.GetComponent<SpriteRenderer> ().color = Color.cyan;



		RenderSettings.skybox = RainskyBox;

	}



	/// <summary>
	/// Combines rain and the rainy cyan map tint with the night light, night ambient colour and
	/// night skybox.
	/// </summary>
	private void RainyNightScene(){

		Debug.Log ("Starting RainyNightScene sceneType ");



		rain.SetActive (true);



		map.GetComponent<SpriteRenderer> ().color = Color.cyan;



	

		dLight.GetComponent<Light> ().color = new Color (10.0f / 255.0f, 19.0f / 255.0f, 36.0f / 255.0f, 255.0f / 255.0f);



		RenderSettings.ambientLight = new Color (56.0f / 255.0f, 78.0f / 255.0f, 114.0f / 255.0f, 255.0f / 255.0f);



		RenderSettings.skybox = NightskyBox;

	}







	IEnumerator showAd(float delay){

		yield return new WaitForSeconds (delay);

		AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



		if (ad != null) {

			ad.ShowAdd();

		}





	}





}
