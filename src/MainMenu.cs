using TMPro;
using UnityEngine;

/// <summary>
/// On the menu camera: the level cap, the menu's open window, weapon discounts and error message.
/// </summary>
public class MainMenu : MonoBehaviour
{
	// Level 28 is the last one, shown as "Game Complete!!".
	public const int LVCAP = 28;

	public bool windowOpen;
	public GameObject egg;

	public bool reduceWeaponCost;
	public float weaponCostReduction;
	public float BarginBinReductionPrestige;

	public TextMeshProUGUI errorMsgText;
	public GameObject persistantSoundManager;
	public TutorialCampaign TutorialObject;

	public void checkIfEggAlive ()
	{
		if (this.egg != null && !this.windowOpen)
		{
			this.egg.SetActive (true);
		}
	}

	public void showErrorMsg (string msg)
	{
		this.errorMsgText.text = msg;
		this.errorMsgText.gameObject.SetActive (true);
	}
}
