/*
 * Drives the main menu. It resets the time scale, shows a top banner unless the saved removeads
 * flag is 1, plays menu music and shows an ad after five seconds. Buttons load LevelSelection,
 * TruckSelection or FreeMode behind the loading screen, open a store page, or start the removeads
 * purchase. The result of that purchase arrives through the static AdsSDKManager.InAppResult
 * event, which PurchaseSuccessful handles. Escape shows an ad and quits.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

using BeeAdsSDK;

using GoogleMobileAds.Api;

using DG.Tweening;



public class mainMenuScript : MonoBehaviour {



	public GameObject Loading;

	public GameObject removeadsBTN;



	void Awake(){

		Time.timeScale = 1;

		Loading.SetActive (false);

	}



	/// <summary>
	/// The handler is added on enable and removed in OnDisable, so the static event keeps no
	/// handler for a disabled or destroyed menu.
	/// </summary>
	void OnEnable(){

		AdsSDKManager.InAppResult += PurchaseSuccessful;

	}



	void OnDisable(){

		AdsSDKManager.InAppResult -= PurchaseSuccessful;



	}



	// Use this for initialization

	void Start () {

		AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



		int PurchasedorNot = PlayerPrefs.GetInt ("removeads", 0);

		// A saved 1 means ad removal was bought: the button is hidden, the manager is told, and no
		// banner is requested.
		if (PurchasedorNot == 1) {

			removeadsBTN.SetActive (false);

			if (ad != null) {

				ad.isNoAdsPurchased = true;

			}

		}else if(ad != null){

			ad.showBanner (AdPosition.Top);

		}



		SoundManager.PlaySound (SoundManager.NameOfSounds.MainMenu);



		StartCoroutine (showAd (5));



	}



	public void play(){

		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);

		Loading.SetActive (true);

		// This flag is set false here and true in Trucks, recording which menu button was used.
		GameConstant.isTruckButtonClicked = false;



		SceneManager.LoadSceneAsync ("LevelSelection");

	}



	void Update(){

		if (Input.GetKeyDown (KeyCode.Escape)) {

			Debug.Log ("Escape button pressed and game is quit "); 

			AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



			if (ad != null) {

				ad.ShowAdd ();

			}

			Application.Quit ();

		}

	}

	public void Trucks(){



		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);



		Loading.SetActive (true);

		GameConstant.isTruckButtonClicked = true;

		SceneManager.LoadScene ("TruckSelection");



	}



	IEnumerator showAd(float delay){

		yield return new WaitForSeconds (delay);

		SoundManager.PlaySound (SoundManager.NameOfSounds.MainMenu);

		AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



		if (ad != null) {

			ad.ShowAdd ();

		}



	}



	public void moreApps(){

		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);

		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Game+Studio");

	}



	public void BuyNoADs(){

		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);



		AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



		if (ad != null) {

			ad.BuyInApp ("removeads");

		}

	

	}





	public void freemode(){

		Loading.SetActive (true);

		SoundManager.PlaySound (SoundManager.NameOfSounds.Button);

		SceneManager.LoadSceneAsync ("FreeMode");

	}



	void PurchaseSuccessful(IAPResult ir, string ID)

	{

		AdsSDKManager ad = FindObjectOfType<AdsSDKManager> ();



		// All three conditions must hold: a manager exists, the result is success and the product
		// id is removeads. Any other result is ignored here.
		if (ad != null && ir.Equals(IAPResult.success) && ID.Equals("removeads")) {

			removeadsBTN.SetActive (false);

			// The flag is saved so that Start hides the button and skips the banner on later
			// launches.
			PlayerPrefs.SetInt ("removeads", 1);

			ad.isNoAdsPurchased = true;

		}



	}



}
