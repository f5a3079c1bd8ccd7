/*
 * Runs the end-of-level screen for both outcomes. Start reads the current level from the
 * EnemyStatsInheriter object, and its own GameObject name picks the win text ("Level Complete") or
 * the failure text. Start also hides the enemy health bar, the meteors and the undo button, sends
 * an analytics event, and applies special cases for levels 9, 14, 15 and the level cap. The open
 * methods show the spell book, item bag and stats panes, handing control to TutorialCampaign
 * during tutorial steps. closeBuyableSpellBook closes all three panes and clears the badge of each
 * one that was open.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
	private void Start()
	{
		this.exitLevelButton.SetActive(false);
		this.SpellbookButton.SetActive(false);
		string levelNumber = GameObject.Find("EnemyStatsInheriter").GetComponent<EnemyStatsInheriter>().CurrentLevel.ToString();
		if (base.gameObject.name == "Level Complete")
		{
			this.currentLevelText.text = "Level " + levelNumber + "\n Complete!";
			// Only a win shows the new-content badges and, from level 5 on, the rate button.
			this.checkNewNotifications();
			if (GameObject.Find("EnemyStatsInheriter").GetComponent<EnemyStatsInheriter>().CurrentLevel >= 5)
			{
				this.rateGameButton.SetActive(true);
			}
		}
		else
		{
			this.currentLevelText.text = "Level " + levelNumber + "\n Failed...";
		}
		if (Camera.main.GetComponent<CampaignGameOrganizer>().enemyHealthBar.activeSelf)
		{
			Camera.main.GetComponent<CampaignGameOrganizer>().enemyHealthBar.SetActive(false);
		}
		// The event is sent on both win and failure, with the same "Complete" name either way; its
		// flag tells which.
		string eventName = "Level" + levelNumber + "Complete";
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("Level" + levelNumber + "Complete", base.gameObject.name == "Level Complete");
		Analytics.CustomEvent(eventName, dictionary);
		// A win on level 9 triggers the achievement through the SpellCreatorCampaign on the
		// SpellListener object.
		if (base.gameObject.name == "Level Complete" && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 9)
		{
			GameObject.Find("SpellListener").GetComponent<SpellCreatorCampaign>().LevelCompleteAchievement();
		}
		if (this.TutorialObject != null && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 14)
		{
			this.currentLevelText.text = "Act 1 Complete!";
			this.NextLevelText.GetComponent<TextMeshProUGUI>().text = "<color=green>Next Act!!</color>";
			this.NextLevelButton.SetActive(true);
		}
		// This runs after the level-14 check, so if MainMenu.LVCAP is 14, the Game Complete text
		// and the hidden Next button take effect.
		if (this.TutorialObject != null && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == MainMenu.LVCAP)
		{
			this.currentLevelText.text = "Game Complete!!";
			this.NextLevelButton.SetActive(false);
		}
		// Level 15 shows the spell and item badges whether the level was won or lost.
		if (this.TutorialObject != null && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 15)
		{
			this.NewSpellNotification.SetActive(true);
			this.NewItemNotification.SetActive(true);
		}
		// Meteors and ghost meteors from the CampaignGameOrganizer lists are hidden so none stay
		// on screen behind the panel.
		foreach (MeteorCode meteorCode in Camera.main.GetComponent<CampaignGameOrganizer>().meteorList)
		{
			meteorCode.transform.gameObject.SetActive(false);
		}
		foreach (GameObject ghostMeteor in Camera.main.GetComponent<CampaignGameOrganizer>().ghostMeteorList)
		{
			ghostMeteor.SetActive(false);
		}
		this.UndoButton.SetActive(false);
	}

	public void checkNewNotifications()
	{
		if (PlayerPrefs.GetFloat("SpellPoints") > 0f)
		{
			this.NewSpellNotification.SetActive(true);
		}
		if (PlayerPrefs.GetFloat("SkillPoints") > 0f)
		{
			this.NewStatsNotificaton.SetActive(true);
		}
		// Every sprite under Resources/SpritesForArmor is checked, and the item badge shows if any
		// sprite's name holds the PlayerPrefs int 2.
		foreach (Sprite sprite in Resources.LoadAll<Sprite>("SpritesForArmor"))
		{
			if (PlayerPrefs.GetInt(sprite.name) == 2)
			{
				this.NewItemNotification.SetActive(true);
			}
		}
	}

	public void closeBuyableSpellBook()
	{
		// Level 1 before a spell unlock calls OffBackButton. Level 1 after an unlock, but before
		// the item explanation, continues level 1. Level 2 after the item explanation continues
		// level 2.
		if (this.TutorialObject != null && this.TutorialObject.isTutorial)
		{
			if (!this.TutorialObject.spellHasBeenUnlocked && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 1)
			{
				this.TutorialObject.OffBackButton();
			}
			if (this.TutorialObject.spellHasBeenUnlocked && !this.TutorialObject.ItemExplainEquipBool && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 1)
			{
				this.TutorialObject.ExplainContinueLevel1();
			}
			if (this.TutorialObject.ItemExplainEquipBool && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 2)
			{
				this.TutorialObject.ExplainContinueLevel2();
			}
		}
		// Each badge clears only if its pane is open, so activeSelf has to be read before the pane
		// is deactivated below.
		if (this.closeBuyableSpellsPane.activeSelf)
		{
			this.NewSpellNotification.SetActive(false);
		}
		this.closeBuyableSpellsPane.SetActive(false);
		this.closeBuyableSpellsButton.SetActive(false);
		// The pane's ScrollRect and RawImage are switched back on so the pane is whole the next
		// time it opens.
		this.closeBuyableSpellsPane.GetComponent<ScrollRect>().enabled = true;
		this.closeBuyableSpellsPane.GetComponent<RawImage>().enabled = true;
		this.spellDisplay.SetActive(false);
		if (this.BuyableItemsPane.activeSelf)
		{
			this.NewItemNotification.SetActive(false);
		}
		this.BuyableItemsPane.SetActive(false);
		this.BackButton.SetActive(false);
		if (this.UpgradableStats.activeSelf)
		{
			this.NewStatsNotificaton.SetActive(false);
		}
		this.UpgradableStats.SetActive(false);
	}

	public void openBuyableSpellBook()
	{
		Camera.main.GetComponent<CampaignGameOrganizer>().PersistantSoundmanager.openSpellBook();
		// On tutorial level 1 the tutorial takes over and no back button is shown.
		if (this.TutorialObject != null && this.TutorialObject.isTutorial && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 1)
		{
			this.TutorialObject.explainSpellsBuy();
		}
		else
		{
			this.BackButton.SetActive(true);
		}
		this.closeBuyableSpellsPane.SetActive(true);
		this.closeBuyableSpellsPane.GetComponent<SpellPoints>().updatePlayerInfo();
	}

	public void openBuyableItems()
	{
		Camera.main.GetComponent<CampaignGameOrganizer>().PersistantSoundmanager.openEquipBag();
		this.BuyableItemsPane.SetActive(true);
		this.BackButton.SetActive(true);
		// In the tutorial's equip step the back button is hidden again right after being shown,
		// leaving only the tutorial's pointer.
		if (this.TutorialObject.ItemExplainEquipBool && this.TutorialObject.isTutorial)
		{
			this.TutorialObject.showNewEquipmentUnlocked();
			this.BackButton.SetActive(false);
			print("the new equipment is supposed to have a finger on it now.... !!!!");
		}
		if (!this.TutorialObject.isTutorial && this.TutorialObject.TutorialFinger.activeSelf)
		{
			this.TutorialObject.TutorialFinger.SetActive(false);
		}
		// Sets the player's Animator bool "PlayerSwordIdle" while the item bag is open.
		this.player.GetComponent<Animator>().SetBool("PlayerSwordIdle", true);
	}

	public void openUpgradableStats()
	{
		Camera.main.GetComponent<CampaignGameOrganizer>().PersistantSoundmanager.openStats();
		if (this.TutorialObject != null && this.TutorialObject.isTutorial && this.TutorialObject.EnemyStatsInheriterObj.CurrentLevel == 1)
		{
			this.TutorialObject.explainStatsUpgrade();
		}
		else
		{
			// Outside tutorial level 1, the stats pane gets closeBuyableSpellsButton, which
			// closeBuyableSpellBook hides again.
			this.closeBuyableSpellsButton.SetActive(true);
		}
		this.UpgradableStats.SetActive(true);
	}

	/// <summary>
	/// Reactivates the five main end-screen buttons.
	/// </summary>
	public void restoreAllButtons()
	{
		this.LearnSpellsButton.SetActive(true);
		this.statsButton.SetActive(true);
		this.EquipsItemButton.SetActive(true);
		this.NextLevelButton.SetActive(true);
		this.TitleScreenButton.SetActive(true);
	}

	public TextMeshProUGUI currentLevelText;

	public GameObject closeBuyableSpellsPane;

	public GameObject closeBuyableSpellsButton;

	public GameObject UndoButton;

	public GameObject BackButton;

	public GameObject BuyableItemsPane;

	public GameObject UpgradableStats;

	public GameObject statsButton;

	public GameObject EquipsItemButton;

	public GameObject exitLevelButton;

	public GameObject SpellbookButton;

	public GameObject LearnSpellsButton;

	public GameObject spellDisplay;

	public GameObject NextLevelButton;

	public TextMeshProUGUI NextLevelText;

	public GameObject TitleScreenButton;

	public GameObject NewSomethingParticles;

	public TutorialCampaign TutorialObject;

	public ClothePlayer PlayerForDictSprites;

	public GameObject NewSpellNotification;

	public GameObject NewStatsNotificaton;

	public GameObject NewItemNotification;

	public GameObject player;

	public GameObject canvasBehindPlayer;

	public GameObject rateGameButton;
}
