/*
 * Writes the SpellPoints float, read from PlayerPrefs at each call, into its text.
 */
using TMPro;
using UnityEngine;

public class SpellPoints : MonoBehaviour
{
	public TextMeshProUGUI spellPointsText;

	public void updatePlayerInfo ()
	{
		this.spellPointsText.text = "Spell Points: " + PlayerPrefs.GetFloat ("SpellPoints");
	}
}
