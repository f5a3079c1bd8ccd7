/*
 * Plays the game end to end through Play.Run, one fact per behaviour. Each test seeds a saved game
 * as semicolon-separated key=value pairs, sends text commands such as load, set, click, wait,
 * show, hide and unhide, and searches the captured text. Lines with sprite=, order=, text= or a
 * trailing (hidden) come from show. A pattern that starts with a newline and reads Key=Value
 * targets the prefs file that Run appends after the console output. Tests that compare snapshots
 * split on the scene line, so each piece holds one show; runs without load stay in RunesMainScene.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// One test for each thing the game does, through the example's own scenes and commands.
public class JobTests
{
	[Fact]
	public void LevelStartReadsTheSavedLevelsRow ()
	{
		string output = Play.Run ("CurrentLevel=5", "load RunesTestScene", "show", "show EnemyStatsInheriter");
		// Level 5 puts the path at -43, behind the foreground at -39, and draws only one of the
		// two grounds: Ground carries the Transparent sprite while ForefrontGround shows Ground1.
		Assert.Contains ("ScrollingBackground sprite=Background2 order=-50", output);
		Assert.Contains ("ScrollingForeground sprite=Foreground1 order=-39", output);
		Assert.Contains ("ScrollingPath sprite=Path0 order=-43", output);
		Assert.Contains ("Ground sprite=Transparent order=-49", output);
		Assert.Contains ("ForefrontGround sprite=Ground1", output);
		Assert.Contains ("Enemy1Health = 101", output);
		Assert.Contains ("Enemy1Gold = 22", output);
		Assert.Contains ("enemyArray = [13, 14, 15, 10, 0]", output);
	}

	[Fact]
	public void DungeonRollsSavesAndReusesItsEnemies ()
	{
		string rolled = Play.Run ("CurrentLevel=10", "load RunesTestScene", "set EnemyStatsInheriter dungeonMode true", "click EnemyStatsInheriter loadLevel 10", "show", "show EnemyStatsInheriter");
		// The first three rolled entries must each be a whole number from 1 to 32 (1-9, 10-29 or
		// 30-32), and the fourth must be 10. The newlines on both sides make the pattern cover the
		// whole saved line, so no fifth entry may follow.
		Assert.Matches (@"\nDungeonArray=([1-9]|[12]\d|3[0-2])\|([1-9]|[12]\d|3[0-2])\|([1-9]|[12]\d|3[0-2])\|10\n", rolled);
		Assert.Matches (@"\nBonusDungeonArray=\d+\|\d+\|\d+\|12\n", rolled);
		// Health is pinned to one number although the first three entries are random, so those
		// rolls cannot be what sets it.
		Assert.Contains ("Enemy1Health = 1153", rolled);
		Assert.Contains ("ScrollingPath sprite=Path3 order=-43", rolled);
		Assert.Contains ("ScrollingBackground sprite=Background1", rolled);

		string reused = Play.Run ("CurrentLevel=10;DungeonArray=3|4|5|6", "load RunesTestScene", "set EnemyStatsInheriter dungeonMode true", "click EnemyStatsInheriter loadLevel 10", "show EnemyStatsInheriter");
		// The trailing newline checks that the seeded row is saved back unchanged, not rerolled,
		// even though its fourth entry is 6 rather than the 10 a fresh roll writes.
		Assert.Contains ("DungeonArray=3|4|5|6\n", reused);
		Assert.Contains ("Enemy1Health = 228", reused);
		Assert.Contains ("Enemy1Rank = 7", reused);
		Assert.Contains ("enemyArray = [33, 10, 11, 12, 0]", reused);
	}

	[Fact]
	public void IdlePromptShowsAfterTheFirstBoss ()
	{
		// The bare name between newlines is the shown form; a hidden object prints with a (hidden)
		// suffix and would not match.
		Assert.Contains ("\nIdleTimeAway\n", Play.Run ("CurrentLevel=5;FoughtFirstBoss=1", "load RunesTestScene", "show"));
	}

	[Fact]
	public void ItemNameIsBuiltFromTheTable ()
	{
		string[][] rows = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", "RuneIdleClicker.csv")).Skip (1).Select (l => l.Split (',')).ToArray ();
		string name = Play.Run ("", "load RunesTestScene", "click EnemyStatsInheriter getItemName 1").Split ('\n') [0];
		// The name must be column 14 of one of the first 8 data rows, then " of ", then columns 18
		// and 19 of one of the first 28 rows, which gives 8 × 28 = 224 possible joins. The plain
		// comma split assumes those rows hold no quoted commas.
		Assert.Contains (name, rows.Take (8).SelectMany (chest => rows.Take (28).Select (affix => chest [14] + " of " + affix [18] + " " + affix [19])));
	}

	[Fact]
	public void LevelCompleteAndFailedScreens ()
	{
		string output = Play.Run ("CurrentLevel=5", "load RunesTestScene", "set Level Complete active true", "set Level Failed active true", "show");
		Assert.Contains ("Level Complete Text text=\"Level 5\\n Complete!\"", output);
		Assert.Contains ("Level Failed Text text=\"Level 5\\n Failed...\"", output);
		// Opening both screens sends the Level5Complete event twice, once with True and once with
		// False, one from each screen.
		Assert.Contains ("analytics: Level5Complete Level5Complete=True", output);
		Assert.Contains ("analytics: Level5Complete Level5Complete=False", output);
		Assert.Contains ("EnemyHealthBar (hidden)", output);
		// The rate button shows on the completion screen but stays hidden on the failure screen.
		Assert.Contains ("\nLevel Complete RateButton\n", output);
		Assert.Contains ("Level Failed RateButton (hidden)", output);
		Assert.Contains ("Meteor1 (hidden)", output);
		Assert.Contains ("GhostMeteor (hidden)", output);
		Assert.Contains ("UndoButton (hidden)", output);
	}

	[Fact]
	public void LevelCompletePanesOpenAndClose ()
	{
		string output = Play.Run ("CurrentLevel=3;SpellPoints=2", "load RunesTestScene", "set Level Complete active true",
			"click Level Complete openBuyableSpellBook", "show",
			"click Level Complete closeBuyableSpellBook", "click Level Complete openBuyableItems", "click Level Complete openUpgradableStats", "show",
			"set Level Complete NextLevelButton active false", "click Level Complete restoreAllButtons", "show");
		string[] shows = output.Split ("scene RunesTestScene");
		// Piece 0 is everything printed before the first show, so the SpellBook sound comes from
		// opening the spell book.
		Assert.Contains ("sound: SpellBook", shows [0]);
		Assert.Contains ("Level Complete SpellPoints text=\"Spell Points: 2\"", shows [1]);
		Assert.Contains ("\nLevel Complete BackButton\n", shows [1]);
		Assert.Contains ("\nLevel Complete NewSpell\n", shows [1]);
		// Piece 2 follows closing the spell book and opening items and stats. The spell pane's
		// parts are hidden there, while Items, Stats and CloseButton show.
		Assert.Contains ("Level Complete NewSpell (hidden)", shows [2]);
		Assert.Contains ("Level Complete SpellBook (hidden)", shows [2]);
		Assert.Contains ("\nLevel Complete Items\n", shows [2]);
		Assert.Contains ("\nLevel Complete Stats\n", shows [2]);
		Assert.Contains ("\nLevel Complete CloseButton\n", shows [2]);
		// NextLevelButton was switched off just before restoreAllButtons, so finding it shown in
		// piece 3 means that call turns it back on.
		Assert.Contains ("\nLevel Complete NextLevelButton\n", shows [3]);

		string tutorial = Play.Run ("CurrentLevel=1", "load RunesTestScene", "set Tutorial isTutorial true", "set Level Complete active true", "click Level Complete openBuyableSpellBook", "show");
		Assert.Contains ("\nTutorialFinger\n", tutorial);
		Assert.Contains ("TutorialText text=\"Tap a spell to learn it with your spell points.\"", tutorial);
		// In tutorial mode the same opening shows the finger and its hint and keeps BackButton
		// hidden.
		Assert.Contains ("Level Complete BackButton (hidden)", tutorial);
	}

	[Fact]
	public void ExitLevelWindowReturnsAndQuits ()
	{
		string window = Play.Run ("", "load RunesTestScene", "click ExitLevel openLevelQuit", "show", "click ExitLevel returnToGame", "show");
		Assert.Contains ("\nExitLevelWindow\n", window);
		// Both forms appear because the window is shown after openLevelQuit and hidden after
		// returnToGame.
		Assert.Contains ("ExitLevelWindow (hidden)", window);

		string level = Play.Run ("", "load RunesTestScene", "click TurnBanner DisableThisObject", "click ExitLevel quitLevel", "show");
		Assert.Contains ("sound: MenuMusic", level);
		Assert.Contains ("scene RunesTestScene", level);
		// TurnBanner was hidden before quitLevel; finding it active again means the scene was
		// loaded fresh.
		Assert.Contains ("\nTurnBanner\n", level);

		string menu = Play.Run ("", "load RunesTestScene", "click ExitLevel quitToMain", "show");
		Assert.Contains ("sound: MenuMusic", menu);
		// quitToMain plays the same music but lands in RunesMainScene.
		Assert.Contains ("scene RunesMainScene", menu);
	}

	[Fact]
	public void ExplosionPushesBodiesInReachAway ()
	{
		string output = Play.Run ("", "load RunesTestScene", "set Explosion active true", "show", "wait 1", "show");
		string[] shows = output.Split ("scene RunesTestScene");
		Assert.Contains ("ExplosionMain playing", shows [1]);
		Assert.Contains ("ExplosionDebris2 playing", shows [1]);
		// After one second the near body moves at 0.2 along x while the far one is untouched, so
		// only bodies in reach are pushed.
		Assert.Contains ("NearBody velocity=(0.20, 0.00, 0.00)", shows [2]);
		Assert.Contains ("FarBody velocity=(0.00, 0.00, 0.00)", shows [2]);
		// Nothing after the second show mentions Explosion, so the explosion and its children
		// named after it, such as ExplosionMain and ExplosionDebris2, are gone. This piece also
		// holds the saved prefs.
		Assert.DoesNotContain ("Explosion", shows [2]);
	}

	[Fact]
	public void TrailsAreDrawnOnTop ()
	{
		Assert.Contains ("Trail2 order=20 layer=FinalSort", Play.Run ("", "load RunesTestScene", "show"));
	}

	[Fact]
	public void TurnBannerHidesItself ()
	{
		Assert.Contains ("TurnBanner (hidden)", Play.Run ("", "load RunesTestScene", "click TurnBanner DisableThisObject", "show"));
	}

	[Fact]
	public void WeaponEntriesShowTheirPrice ()
	{
		string output = Play.Run ("Wpn1=2", "show");
		Assert.Contains ("Weapon1 Name text=\"Wooden Blade\"", output);
		Assert.Contains ("Weapon1 LV text=\"Item LV: 2\"", output);
		Assert.Contains ("Weapon1 DMG text=\"27 DMG\"", output);
		// With Wpn1=2 and no gold seeded, Weapon1 shows level 2, 27 damage and a price of 660 with
		// the can't-upgrade button. RuleTests shows this price falling to 594 and 462 under
		// discounts.
		Assert.Contains ("Weapon1 Cost text=\"660\"", output);
		Assert.Contains ("Weapon1 Button sprite=CantUpgradeButton", output);
		Assert.Contains ("Weapon1 SwordBkg sprite=SwordBkg1", output);
		Assert.Contains ("Weapon1 GreyScreen sprite", output);
		Assert.Contains ("Weapon0 GreyScreen (hidden)", output);
		Assert.Contains ("Weapon31 (hidden)", output);
	}

	[Fact]
	public void WeaponPurchaseAndEquip ()
	{
		string refused = Play.Run ("", "set Player playerGold 150", "click Weapon1 purchaseItem", "show", "show Player");
		Assert.Contains ("ErrorMsg text=\"Not Enough Gold!\"", refused);
		// The refused purchase leaves gold at 150.
		Assert.Contains ("playerGold = 150", refused);

		string bought = Play.Run ("Wpn0=4", "set Player playerGold 1000", "click Weapon0 purchaseItem", "show", "show Player");
		Assert.Contains ("sound: UpgradeWeapon", bought);
		// At level 4, Weapon0 costs 500 of the seeded 1000 gold and rises to level 5. There its
		// button becomes NullButton, the capped state RuleTests also checks.
		Assert.Contains ("playerGold = 500", bought);
		Assert.Contains ("playerAtkDmg = 20", bought);
		Assert.Contains ("Weapon0 LV text=\"Item LV: 5\"", bought);
		Assert.Contains ("Weapon0 Button sprite=NullButton", bought);
		Assert.Contains ("Weapon1 GreyScreen (hidden)", bought);
		Assert.Contains ("UnlockWeaponAnim sprite=Sword0", bought);
		Assert.Contains ("CharacterIconSword sprite=Sword0", bought);
		// The pattern stops after the second entry, so later WpnArray entries go unchecked.
		Assert.Contains ("\nWpnArray=2|0|", bought);

		string equipped = Play.Run ("", "click Weapon2 setSwordSpriteCharacterMain");
		Assert.Contains ("\nSword=2", equipped);
	}

	[Fact]
	public void ItemSlotsLoadShowAndClear ()
	{
		string output = Play.Run ("HelmName=Wolf Helm of Fire Might;HelmMods=5|0|0|0|0|0|0|2.5;HelmSprite=2",
			"show", "click Helm openAttributeViewer", "show", "click Helm closeAttributeViewer", "click Helm clearMods", "show");
		string[] shows = output.Split ("scene RunesMainScene");
		Assert.Contains ("Helm Name text=\"<color=#36FD40FF>Wolf Helm of Fire Might</color>\"", shows [1]);
		Assert.Contains ("Helm Attribute0 text=\"+ 5 Health\"", shows [1]);
		// The 2.5 in the last of the eight mod slots appears as Attribute1, because nonzero mods
		// fill the attribute lines in order and the zeros between them are skipped.
		Assert.Contains ("Helm Attribute1 text=\"+ 2.5% Chance to Crit\"", shows [1]);
		Assert.Contains ("Helm Armor sprite=WolfHelmFound", shows [1]);
		Assert.Contains ("Helm Border sprite=Uncommon", shows [1]);
		Assert.Contains ("\nViewerSlot Attribute1 text=\"+ 2.5% Chance to Crit\"", shows [2]);
		Assert.Contains ("AttributeViewer (hidden)", shows [3]);
		// clearMods writes all eight slots back as zero and empties the saved name.
		Assert.Contains ("\nHelmMods=0|0|0|0|0|0|0|0\n", output);
		Assert.Contains ("\nHelmName=\n", output);
	}

	[Fact]
	public void ActListsSwitch ()
	{
		string output = Play.Run ("", "click EquipmentToggle ShowAct2ItemsTest", "click EquipmentToggle ShowAct2LevelsTest", "show",
			"click EquipmentToggle ShowAct1Items", "click EquipmentToggle ShowAct1Levels", "show");
		string[] shows = output.Split ("scene RunesMainScene");
		Assert.Contains ("Act1ItemList (hidden)", shows [1]);
		Assert.Contains ("Act1LevelList (hidden)", shows [1]);
		// Switching to Act 2 hides the Act 1 lists and points the scroll view's content at
		// Act2LevelList; switching back restores both.
		Assert.Contains ("LevelScrollRect content=Act2LevelList", shows [1]);
		Assert.Contains ("\nAct1ItemList\n", shows [2]);
		Assert.Contains ("LevelScrollRect content=Act1LevelList", shows [2]);
	}

	[Fact]
	public void LevelUpWindowClosesAfterFifteenSeconds ()
	{
		string output = Play.Run ("", "set Egg active false", "set LevelUpWindow active true", "wait 14", "show", "wait 1", "show");
		string[] shows = output.Split ("scene RunesMainScene");
		// The window closes fifteen seconds after opening. After 14 seconds one second remains,
		// and one more hides the window and its button and brings back the Egg that was switched
		// off first.
		Assert.Contains ("LevelUpCountdown text=\"This will close in 1 seconds\"", shows [1]);
		Assert.Contains ("LevelUpWindow (hidden)", shows [2]);
		Assert.Contains ("LevelUpButton (hidden)", shows [2]);
		Assert.Contains ("\nEgg\n", shows [2]);

		string reopened = Play.Run ("", "set LevelUpWindow active true", "wait 5", "set LevelUpWindow active false", "set LevelUpWindow active true", "wait 5", "show");
		// Closing and reopening restarts the count: five seconds into the second opening it reads
		// 15 − 5 = 10, not 5.
		Assert.Contains ("LevelUpCountdown text=\"This will close in 10 seconds\"", reopened);
	}

	[Fact]
	public void GamePausesWhileHidden ()
	{
		string output = Play.Run ("", "set LevelUpWindow active true", "wait 2", "hide", "wait 30", "show", "unhide", "wait 13", "show");
		string[] shows = output.Split ("scene RunesMainScene");
		// Two seconds pass before hide, leaving 13. The thirty hidden seconds don't count, and 13
		// more after unhide close the window.
		Assert.Contains ("LevelUpCountdown text=\"This will close in 13 seconds\"", shows [1]);
		Assert.Contains ("LevelUpWindow (hidden)", shows [2]);
	}
}
