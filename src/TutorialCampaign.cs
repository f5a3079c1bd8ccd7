/*
 * Each explain, show or point method hands a fixed instruction to showStep, which turns the finger
 * on and sets the tutorial text; OffBackButton only hides the finger, leaving the last instruction
 * in place. Start caches EnemyStatsInheriter.Instance, so that reference is unset until the first
 * frame the object is active. The four public flags are neither read nor set in this class.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The campaign tutorial: each step points the finger and gives its instruction.
/// </summary>
public class TutorialCampaign : MonoBehaviour
{
	public EnemyStatsInheriter EnemyStatsInheriterObj;

	public bool isTutorial;
	public bool spellHasBeenUnlocked;
	public bool ItemExplainEquipBool;
	public bool wpnMenuTap;

	public GameObject TutorialFinger;
	public TextMeshProUGUI tutorialText;

	void Start ()
	{
		this.EnemyStatsInheriterObj = EnemyStatsInheriter.Instance;
	}

	public void explainSpellsBuy ()
	{
		showStep ("Tap a spell to learn it with your spell points.");
	}

	public void explainStatsUpgrade ()
	{
		showStep ("Tap a stat to upgrade it with your skill points.");
	}

	public void showNewEquipmentUnlocked ()
	{
		showStep ("New equipment unlocked! Tap it to equip it.");
	}

	public void ExplainContinueLevel1 ()
	{
		showStep ("Tap Next Level to continue to level 2.");
	}

	public void ExplainContinueLevel2 ()
	{
		showStep ("Tap Next Level to continue to level 3.");
	}

	public void pointAtWindowClose ()
	{
		showStep ("Close the window to go back.");
	}

	public void OffBackButton ()
	{
		this.TutorialFinger.SetActive (false);
	}

	void showStep (string instruction)
	{
		this.TutorialFinger.SetActive (true);
		this.tutorialText.text = instruction;
	}
}
