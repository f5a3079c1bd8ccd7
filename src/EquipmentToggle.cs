/*
 * Switches which act's item list and level list are shown. The level methods also point the shared
 * ScrollRect at the chosen list, so dragging scrolls that list.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentToggle : MonoBehaviour {

	public GameObject Act1Toggle;
	public GameObject Act2Toggle;
	public GameObject VerticleLayoutHolder;

	public GameObject Act1ToggleForLevelSelect;
	public GameObject Act2ToggleForLevelSelect;

	public GameObject Act1ItemList;
	public GameObject Act2ItemList;

	public GameObject Act1LevelList;
	public GameObject Act2LevelList;

	public GameObject ScrollRectHolder;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void ShowAct1Items()
	{
		Act1ItemList.SetActive (true);
	}

	public void ShowAct2ItemsTest()
	{
		Act1ItemList.SetActive (false);

	}

	public void ShowAct1Levels()
	{
		// The content is reassigned before the list is shown, so the scroll view never drives the
		// hidden list.
		ScrollRectHolder.GetComponent<ScrollRect> ().content = Act1LevelList.GetComponent<RectTransform> ();
		Act1LevelList.SetActive (true);
	}

	public void ShowAct2LevelsTest()
	{
		ScrollRectHolder.GetComponent<ScrollRect> ().content = Act2LevelList.GetComponent<RectTransform> ();
		// Only Act 1's list is hidden here; the Act 2 list keeps whatever active state it had.
		Act1LevelList.SetActive (false);
		
	}


}
