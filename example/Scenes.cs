// The engine's part: the game's two scenes built in code, as the editor laid them out, with blank
// placeholder sprites and sounds that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Only names registered here can be loaded; Engine.LoadScene looks the builder up and runs it
	/// after unloading the old scene.
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("RunesMainScene", BuildMenu);
		Engine.RegisterScene ("RunesTestScene", BuildLevel);
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name, parent);
		// An object switched off here, before LoadScene's wake pass, gets no Awake until it is
		// first shown.
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Unlike Obj, the new object keeps whatever active state a new GameObject starts with; a
	/// parent makes it a child.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new ()
	{
		return new GameObject (name, parent).AddComponent<T> ();
	}

	static T Art<T> (string name) where T : UnityEngine.Object, new ()
	{
		// These assets carry only a name, which is what Format prints for them.
		return new T { name = name };
	}

	static List<Sprite> Arts (string name, int count)
	{
		// Arts("Sword", 6) gives Sword0 to Sword5, so a list index equals the number a saved value
		// or CSV column picks.
		return Enumerable.Range (0, count).Select (i => Art<Sprite> (name + i)).ToList ();
	}

	static SoundManager Sound ()
	{
		SoundManager sound = Add<SoundManager> ("SoundManager");
		// The sound manager gets its own AudioSource on its object, which every play method uses.
		sound.audioSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.menuMusic = Art<AudioClip> ("MenuMusic");
		sound.spellBookSound = Art<AudioClip> ("SpellBook");
		sound.equipBagSound = Art<AudioClip> ("EquipBag");
		sound.statsSound = Art<AudioClip> ("Stats");
		sound.upgradeWeaponSound = Art<AudioClip> ("UpgradeWeapon");
		return sound;
	}

	static TutorialCampaign Tutorial ()
	{
		TutorialCampaign tutorial = Add<TutorialCampaign> ("Tutorial");
		// The finger starts hidden; a tutorial step turns it on.
		tutorial.TutorialFinger = Obj ("TutorialFinger", tutorial.gameObject, false);
		tutorial.tutorialText = Add<TextMeshProUGUI> ("TutorialText", tutorial.gameObject);
		return tutorial;
	}

	static void BuildMenu ()
	{
		GameObject camera = Obj ("Main Camera");
		camera.AddComponent<Camera> ();
		MainMenu menu = camera.AddComponent<MainMenu> ();
		menu.egg = Obj ("Egg");
		menu.weaponCostReduction = 0.8f;
		menu.errorMsgText = Add<TextMeshProUGUI> ("ErrorMsg");
		// The error message stays hidden until showErrorMsg fills and shows it.
		menu.errorMsgText.gameObject.SetActive (false);
		menu.persistantSoundManager = Sound ().gameObject;
		menu.TutorialObject = Tutorial ();
		Add<FacebookInit> ("FacebookInit");

		ControlPlayer1Character player = Add<ControlPlayer1Character> ("Player");
		ClothePlayer clothes = Add<ClothePlayer> ("CharacterIcon");
		clothes.swordSprites = Arts ("Sword", 6);
		clothes.characterIconSword = Add<Image> ("CharacterIconSword", clothes.gameObject);
		// The animated sword is a child of Player and the icon sword a child of CharacterIcon;
		// ClothePlayer's two methods set them.
		clothes.animatedPlayerSword = Add<SpriteRenderer> ("PlayerSword", player.gameObject);

		MasterWeaponList weapons = Add<MasterWeaponList> ("WeaponList");
		weapons.playerObj = player.gameObject;
		weapons.clothePlayerButton = clothes;
		weapons.swordBkgList = Arts ("SwordBkg", 4);
		weapons.characterIconBkg = clothes.gameObject.AddComponent<Image> ();
		// unlockWeaponAnim sets this object's Image sprite through GetComponent, so the Image is
		// needed; the object stays hidden until then.
		weapons.unlockAnim = Add<Image> ("UnlockWeaponAnim").gameObject;
		weapons.unlockAnim.SetActive (false);
		Sprite[] buttons = { Art<Sprite> ("UpgradeButton"), Art<Sprite> ("CantUpgradeButton"), Art<Sprite> ("NullButton") };
		// Four entries, not one per weapon: 0, 1, 2 and LVCAP + 3 = 31, whose availability reads
		// unlockedWpnArray[30], the last slot of a fresh 31-slot array.
		foreach (int number in new[] { 0, 1, 2, MainMenu.LVCAP + 3 })
		{
			string name = "Weapon" + number;
			WeaponUpgrades entry = Add<WeaponUpgrades> (name);
			GameObject o = entry.gameObject;
			entry.itemNumber = number;
			entry.masterWpnList = weapons;
			// Child names start with the entry's, as "Weapon1 Cost", which Find resolves as one
			// multi-word name.
			entry.itemNameText = Add<TextMeshProUGUI> (name + " Name", o);
			entry.itemLv = Add<TextMeshProUGUI> (name + " LV", o);
			entry.itemDMG = Add<TextMeshProUGUI> (name + " DMG", o);
			entry.itemCost = Add<TextMeshProUGUI> (name + " Cost", o);
			entry.GreyScreen = Add<Image> (name + " GreyScreen", o);
			entry.SwordBkgSprite = Add<Image> (name + " SwordBkg", o);
			entry.SwordSprite = Add<Image> (name + " Sword", o);
			entry.buttonSprite = Add<Image> (name + " Button", o);
			entry.buttonSprite.gameObject.AddComponent<Button> ();
			entry.upgradeSprite = buttons [0];
			entry.cantUpgradeSprite = buttons [1];
			entry.nullSprite = buttons [2];
			// Listing the entry lets updateWeaponAvailability and updatePrices reach it.
			weapons.weaponList.Add (entry);
		}

		Inventory inventory = Add<Inventory> ("Inventory");
		inventory.RaritySprites = new[] { "Common", "Uncommon", "Rare", "Epic" }.Select (Art<Sprite>).ToList ();
		GameObject viewer = Obj ("AttributeViewer", null, false);
		// The viewer's slot has its own name, so it never clashes with the Helm slot below, and an
		// array of eight mod strings, as many as its attribute texts.
		Slot ("ViewerSlot", ItemSlots.ArmorType.Helm, inventory, viewer, viewer).arrayOfMods = new string[8];
		foreach (ItemSlots.ArmorType type in Enum.GetValues<ItemSlots.ArmorType> ())
			Slot (type.ToString (), type, inventory, viewer, null);

		EquipmentToggle toggle = Add<EquipmentToggle> ("EquipmentToggle");
		toggle.Act1ItemList = Obj ("Act1ItemList");
		toggle.Act2ItemList = Obj ("Act2ItemList");
		toggle.Act1LevelList = Add<RectTransform> ("Act1LevelList").gameObject;
		toggle.Act2LevelList = Add<RectTransform> ("Act2LevelList").gameObject;
		toggle.ScrollRectHolder = Add<ScrollRect> ("LevelScrollRect").gameObject;

		LevelUpCountdwn levelUp = Add<LevelUpCountdwn> ("LevelUpWindow");
		levelUp.countdown = Add<TextMeshProUGUI> ("LevelUpCountdown", levelUp.gameObject);
		levelUp.lvUpBtn = Obj ("LevelUpButton");
		// Hidden after its children are added; they go dark with it and wake only when it is
		// shown.
		levelUp.gameObject.SetActive (false);
	}

	static ItemSlots Slot (string name, ItemSlots.ArmorType type, Inventory inventory, GameObject viewer, GameObject parent)
	{
		ItemSlots slot = Add<ItemSlots> (name, parent);
		slot.ArmorEnum = type;
		slot.inventoryScript = inventory;
		slot.attributeViewer = viewer;
		slot.ArmorImage = Add<Image> (name + " Armor", slot.gameObject);
		slot.IconRarityBorder = Add<Image> (name + " Border", slot.gameObject);
		slot.PopOutBorderImg = Add<Image> (name + " PopOut", slot.gameObject);
		slot.itemNameTMPro = Add<TextMeshProUGUI> (name + " Name", slot.gameObject);
		for (int i = 0; i < 8; i++)
			slot.AttributeList.Add (Add<TextMeshProUGUI> (name + " Attribute" + i, slot.gameObject));
		return slot;
	}

	static void BuildLevel ()
	{
		GameObject camera = Obj ("Main Camera");
		camera.AddComponent<Camera> ();
		CampaignGameOrganizer organizer = camera.AddComponent<CampaignGameOrganizer> ();
		organizer.PersistantSoundmanager = Sound ();
		organizer.enemyHealthBar = Obj ("EnemyHealthBar");
		organizer.meteorList.Add (Add<MeteorCode> ("Meteor1"));
		organizer.meteorList.Add (Add<MeteorCode> ("Meteor2"));
		organizer.ghostMeteorList.Add (Obj ("GhostMeteor"));

		foreach (string name in new[] { "ScrollingBackground", "ScrollingForeground", "ScrollingPath", "Ground", "ForefrontGround" })
			Add<SpriteRenderer> (name);
		EnemyStatsInheriter stats = Add<EnemyStatsInheriter> ("EnemyStatsInheriter");
		stats.IdleTimeAway = Obj ("IdleTimeAway", null, false);
		stats.transparentTexture = Art<Sprite> ("Transparent");
		stats.backgroundsList = Arts ("Background", 4);
		stats.pathList = Arts ("Path", 4);
		stats.foregroundList = Arts ("Foreground", 4);
		stats.dirtgroundList = Arts ("Ground", 4);

		TutorialCampaign tutorial = Tutorial ();
		Add<SpellCreatorCampaign> ("SpellListener");
		GameObject player = Add<Animator> ("Player").gameObject;
		// Order matters: Window reads hud[0] as the exit button, hud[1] as the spell book and
		// hud[2] as undo.
		GameObject[] hud = { Obj ("ExitLevelButton"), Obj ("SpellbookButton"), Obj ("UndoButton") };
		// Both windows share the same player, HUD and tutorial, and both start hidden.
		Window ("Level Complete", tutorial, player, hud);
		Window ("Level Failed", tutorial, player, hud);

		ExitLevel exit = Add<ExitLevel> ("ExitLevel");
		exit.exitLevelWindow = Obj ("ExitLevelWindow", exit.gameObject, false);
		// Yes and No are children of the hidden exit window, so they stay out of sight while their
		// own flag is on.
		exit.yesButton = Obj ("YesButton", exit.exitLevelWindow);
		exit.noButton = Obj ("NoButton", exit.exitLevelWindow);

		GameObject explosion = Obj ("Explosion");
		Explosion particles = explosion.AddComponent<Explosion> ();
		particles.Main = Add<ParticleSystem> ("ExplosionMain", explosion);
		particles.Ring = new[] { Add<ParticleSystem> ("ExplosionRing1", explosion), Add<ParticleSystem> ("ExplosionRing2", explosion) };
		particles.Flash = Add<ParticleSystem> ("ExplosionFlash", explosion);
		particles.Debris = new[] { Add<ParticleSystem> ("ExplosionDebris1", explosion), Add<ParticleSystem> ("ExplosionDebris2", explosion) };
		ExplosiveForce force = explosion.AddComponent<ExplosiveForce> ();
		force.explosiveCollider = explosion.AddComponent<CircleCollider2D> ();
		force.explosiveCollider.isTrigger = true;
		// The Engine tests only circle triggers, by distance against summed radii: with 0.1 here
		// and 0.25 per body, a body counts once the centres are 0.35 apart or closer, so from an
		// explosion at the origin neither body at x 1 or 5 is in reach.
		force.explosiveCollider.radius = 0.1f;
		// Hidden last, so the explosion's scripts neither wake nor update until it is shown.
		explosion.SetActive (false);
		Body ("NearBody", 1f);
		Body ("FarBody", 5f);

		LayerOrderModifier trails = Add<LayerOrderModifier> ("Trails");
		trails.trail1 = Add<TrailRenderer> ("Trail1", trails.gameObject).gameObject;
		trails.trail2 = Add<TrailRenderer> ("Trail2", trails.gameObject).gameObject;
		WhosTurnScript banner = Add<WhosTurnScript> ("TurnBanner");
		banner.textObj = Add<Text> ("TurnBannerText", banner.gameObject);
		banner.textObj.text = "Your Turn!";
	}

	// A results window; "Level Complete" is the win, any other name the failure.
	static void Window (string name, TutorialCampaign tutorial, GameObject player, GameObject[] hud)
	{
		LevelComplete window = Add<LevelComplete> (name);
		GameObject o = window.gameObject;
		// Each part is a child named after its window, as "Level Failed NextLevelButton", so the
		// two windows' parts stay distinct for Find.
		Func<string, bool, GameObject> part = (partName, active) => Obj (name + " " + partName, o, active);
		window.TutorialObject = tutorial;
		window.player = player;
		window.exitLevelButton = hud [0];
		window.SpellbookButton = hud [1];
		window.UndoButton = hud [2];
		window.currentLevelText = Add<TextMeshProUGUI> (name + " Text", o);
		window.closeBuyableSpellsPane = part ("SpellBook", false);
		window.closeBuyableSpellsPane.AddComponent<ScrollRect> ();
		window.closeBuyableSpellsPane.AddComponent<RawImage> ();
		// The spell-book pane carries a ScrollRect, a RawImage and SpellPoints, whose text is a
		// child of the pane.
		window.closeBuyableSpellsPane.AddComponent<SpellPoints> ().spellPointsText = Add<TextMeshProUGUI> (name + " SpellPoints", window.closeBuyableSpellsPane);
		// Close, back, the panes, rate and the three notifications start hidden; the four action
		// buttons start shown.
		window.closeBuyableSpellsButton = part ("CloseButton", false);
		window.BackButton = part ("BackButton", false);
		window.BuyableItemsPane = part ("Items", false);
		window.UpgradableStats = part ("Stats", false);
		window.spellDisplay = part ("SpellDisplay", false);
		window.LearnSpellsButton = part ("LearnSpellsButton", true);
		window.statsButton = part ("StatsButton", true);
		window.EquipsItemButton = part ("ItemsButton", true);
		window.NextLevelButton = part ("NextLevelButton", true);
		window.NextLevelText = Add<TextMeshProUGUI> (name + " NextLevelText", window.NextLevelButton);
		window.NextLevelText.text = "Next Level";
		window.TitleScreenButton = part ("TitleScreenButton", true);
		window.rateGameButton = part ("RateButton", false);
		window.NewSpellNotification = part ("NewSpell", false);
		window.NewStatsNotificaton = part ("NewStats", false);
		window.NewItemNotification = part ("NewItem", false);
		// The window hides itself last, so its shown buttons appear only with it.
		o.SetActive (false);
	}

	static void Body (string name, float x)
	{
		Rigidbody2D body = Add<Rigidbody2D> (name);
		body.transform.position = new Vector3 (x, 0f, 0f);
		// Each body gets a 0.25 circle collider that the explosion's trigger can touch.
		body.gameObject.AddComponent<CircleCollider2D> ().radius = 0.25f;
	}
}
