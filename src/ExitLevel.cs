/*
 * Opens and closes a confirmation window for leaving a level. It loads either the level-select
 * scene or the main scene, and switches back to menu music first when the camera has a campaign
 * organizer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitLevel : MonoBehaviour {

	public GameObject exitLevelWindow;
	public GameObject yesButton;
	public GameObject noButton;

	public void openLevelQuit()
	{
		exitLevelWindow.SetActive (true);
	}

	public void quitLevel()

	{
		// The music call only happens if the main camera carries CampaignGameOrganizer, so the
		// method also works in scenes without one.
		if (Camera.main.GetComponent<CampaignGameOrganizer> () != null) 
		{
			Camera.main.GetComponent<CampaignGameOrganizer> ().PersistantSoundmanager.MainMenuMusic ();
		}
		Application.LoadLevel ("RunesTestScene");
	}

	public void quitToMain()
	{
		if (Camera.main.GetComponent<CampaignGameOrganizer> () != null) 
		{
			Camera.main.GetComponent<CampaignGameOrganizer> ().PersistantSoundmanager.MainMenuMusic ();
		}
		Application.LoadLevel ("RunesMainScene");
	}


	public void returnToGame()

	{
		exitLevelWindow.SetActive (false);
	}

}
