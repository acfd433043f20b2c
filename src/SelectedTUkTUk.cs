/*
 * On Start, sets Body's main texture from bodyTexure, using the 1-based
 * GameConstant.selectedTukTuk.
 */
using UnityEngine;




public class SelectedTUkTUk : MonoBehaviour {



	public Material Body;

	public Texture[] bodyTexure;



	// Use this for initialization

	void Start () {

	



		Body.mainTexture = bodyTexure [GameConstant.selectedTukTuk-1];

	}

	



}
