/*
 * Starts the Facebook SDK as soon as the object loads, and pauses game time while the SDK hides
 * the game.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookInit : MonoBehaviour {

	public GameObject ShareOnFBButton;
	public GameObject ShareOnFBInventoryItem;
	public GameObject LoginToFBInventoryItem;
	public GameObject purchaseItemFromDescription;

	public GameObject KingTorso;
	public GameObject KingArms;
	public GameObject KingHelm;
	public GameObject KingLegs;
	public GameObject KingCape;

	void Awake(){
		FB.Init (null, OnHideUnity);
	}

	void Start () {

	}

	void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown) 
		{
			// A timeScale of 0 stops time-based updates while the game is hidden; 1 restores
			// normal speed.
			Time.timeScale = 0;
		}
		else 
		{
			Time.timeScale = 1;
		}
	}
}
