/*
 * Pins the rules behind the game's numbers and branches, with related cases grouped per test:
 * number shortening, level layouts, bonus dungeon rows, idle prompt conditions, item names,
 * level-complete notices, weapon prices and item rarity. Most cases run through Play.Run and read
 * its snapshots and saved prefs; number shortening is called directly.
 */
using System.Linq;
using Xunit;

// The rules and branches the game's work rests on, related cases grouped.
public class RuleTests
{
	[Fact]
	public void LargeNumbersAreShortened ()
	{
		Assert.Equal ("0", LargeNumConverter.setDmg (0));
		Assert.Equal ("999", LargeNumConverter.setDmg (999.4));
		Assert.Equal ("1K", LargeNumConverter.setDmg (1000));
		// Values below 1000 show without decimals (999.4 gives 999). Larger ones take K, M, B or T
		// with at most two decimals and trailing zeros dropped: 1234567 gives 1.23M and 2.5e9
		// gives 2.5B. T is the last suffix, so 5e15 stays 5000T.
		Assert.Equal ("1.23M", LargeNumConverter.setDmg (1234567));
		Assert.Equal ("2.5B", LargeNumConverter.setDmg (2.5e9));
		Assert.Equal ("7T", LargeNumConverter.setDmg (7e12));
		Assert.Equal ("5000T", LargeNumConverter.setDmg (5e15));
	}

	// Case 1 is what level 5 uses in LevelStartReadsTheSavedLevelsRow.
	[Fact]
	public void LevelSettingsOrderTheSceneryAndHideOneGround ()
	{
		string level1 = Play.Run ("", "load RunesTestScene", "show", "click EnemyStatsInheriter applyLevelSettings 9", "show");
		// With no saved level, the run saves CurrentLevel as 1.
		Assert.Contains ("\nCurrentLevel=1", level1);
		string[] shows = level1.Split ("scene RunesTestScene");
		// Both snapshots, before and after applyLevelSettings 9, must show the same layout as the
		// default start.
		foreach (string show in shows.Skip (1))
		{
			Assert.Contains ("ScrollingPath sprite=Path0 order=-39", show);
			Assert.Contains ("ScrollingForeground sprite=Foreground0 order=-43", show);
			Assert.Contains ("ScrollingBackground sprite=Background0 order=-50", show);
			Assert.Contains ("\nGround sprite=Ground1 order=-49", show);
			Assert.Contains ("ForefrontGround sprite=Transparent", show);
		}

		string level3 = Play.Run ("CurrentLevel=3", "load RunesTestScene", "show");
		// Level 3 draws ForefrontGround and makes Ground transparent, the opposite of level 1.
		// Level 4 draws Ground0 and puts the path at -43, behind the foreground.
		Assert.Contains ("ScrollingPath sprite=Path2 order=-39", level3);
		Assert.Contains ("ScrollingForeground sprite=Foreground0 order=-43", level3);
		Assert.Contains ("\nGround sprite=Transparent order=-49", level3);
		Assert.Contains ("ForefrontGround sprite=Ground3", level3);

		string level4 = Play.Run ("CurrentLevel=4", "load RunesTestScene", "show");
		Assert.Contains ("ScrollingPath sprite=Path3 order=-43", level4);
		Assert.Contains ("ScrollingForeground sprite=Foreground1 order=-39", level4);
		Assert.Contains ("\nGround sprite=Ground0 order=-49", level4);
		Assert.Contains ("ForefrontGround sprite=Transparent", level4);
	}

	[Fact]
	public void BonusDungeonReadsItsOwnRows ()
	{
		string output = Play.Run ("CurrentLevel=10;DungeonArray=1|1|1|10;BonusDungeonArray=4|5|6|12", "load RunesTestScene",
			"set EnemyStatsInheriter dungeonMode true", "set EnemyStatsInheriter dungeonModeBonus true", "click EnemyStatsInheriter loadLevel 10", "show", "show EnemyStatsInheriter");
		// Both flags are set and both rows are seeded; the expected enemy and scenery values go
		// with the bonus row 4|5|6|12.
		Assert.Contains ("Enemy1Health = 2595", output);
		Assert.Contains ("Enemy1Rank = 13", output);
		Assert.Contains ("Enemy1Gold = 432", output);
		Assert.Contains ("enemyArray = [33, 11, 12, 18, 0]", output);
		Assert.Contains ("ScrollingPath sprite=Path3 order=-39", output);
		Assert.Contains ("ScrollingBackground sprite=Background3", output);
		Assert.Contains ("ScrollingForeground sprite=Foreground3 order=-43", output);
		Assert.Contains ("ForefrontGround sprite=Transparent", output);
	}

	[Fact]
	public void IdlePromptNeedsTheFirstBossAndALevelBelowTheCap ()
	{
		Assert.Contains ("IdleTimeAway (hidden)", Play.Run ("CurrentLevel=5", "load RunesTestScene", "show"));
		// Level 5 without FoughtFirstBoss hides the prompt, and level 27 hides it even after the
		// boss. JobTests shows it at level 5 with the boss, so both conditions are needed.
		Assert.Contains ("IdleTimeAway (hidden)", Play.Run ("CurrentLevel=27;FoughtFirstBoss=1", "load RunesTestScene", "show"));
	}

	[Fact]
	public void ItemNamesOfRingsAndUnknownTypes ()
	{
		string[] lines = Play.Run ("", "load RunesTestScene", "click EnemyStatsInheriter getItemName 5", "click EnemyStatsInheriter getItemName 6").Split ('\n');
		Assert.StartsWith ("Ring of ", lines [0]);
		// Type 6 leaves every part empty, so only the fixed separators remain: " of " and a
		// trailing space.
		Assert.Equal (" of  ", lines [1]);
	}

	[Fact]
	public void LevelCompleteSpecialLevelsAndNotifications ()
	{
		string level9 = Play.Run ("CurrentLevel=9", "load RunesTestScene", "set Level Complete active true");
		// Level 9 saves LevelCompleteAchievement=1; the level 3 run below must not save it.
		Assert.Contains ("\nLevelCompleteAchievement=1", level9);

		string level14 = Play.Run ("CurrentLevel=14", "load RunesTestScene", "set Level Complete active true", "show");
		Assert.Contains ("Level Complete Text text=\"Act 1 Complete!\"", level14);
		Assert.Contains ("Level Complete NextLevelText text=\"<color=green>Next Act!!</color>\"", level14);

		string level15 = Play.Run ("CurrentLevel=15", "load RunesTestScene", "set Level Complete active true", "show");
		Assert.Contains ("\nLevel Complete NewSpell\n", level15);
		Assert.Contains ("\nLevel Complete NewItem\n", level15);
		Assert.Contains ("Level Complete NewStats (hidden)", level15);

		string level28 = Play.Run ("CurrentLevel=28", "load RunesTestScene", "set Level Complete active true", "show");
		Assert.Contains ("Level Complete Text text=\"Game Complete!!\"", level28);
		Assert.Contains ("Level Complete NextLevelButton (hidden)", level28);

		// This run and the one below differ in the seeded points and in WolfCape (2 here, 1
		// below). Here all three notices show and the rate button hides; below, all three stay
		// hidden.
		string earned = Play.Run ("CurrentLevel=3;SpellPoints=1;SkillPoints=1;WolfCape=2", "load RunesTestScene", "set Level Complete active true", "show");
		Assert.Contains ("\nLevel Complete NewSpell\n", earned);
		Assert.Contains ("\nLevel Complete NewStats\n", earned);
		Assert.Contains ("\nLevel Complete NewItem\n", earned);
		Assert.Contains ("Level Complete RateButton (hidden)", earned);
		Assert.DoesNotContain ("LevelCompleteAchievement", earned);

		string none = Play.Run ("CurrentLevel=3;WolfCape=1", "load RunesTestScene", "set Level Complete active true", "show");
		Assert.Contains ("Level Complete NewSpell (hidden)", none);
		Assert.Contains ("Level Complete NewStats (hidden)", none);
		Assert.Contains ("Level Complete NewItem (hidden)", none);
	}

	[Fact]
	public void WeaponPriceWithDiscountsAndAtTheCap ()
	{
		string output = Play.Run ("Wpn1=2", "set Player playerGold 500",
			"set Main Camera reduceWeaponCost true", "set Main Camera BarginBinReductionPrestige 0.1", "click Weapon1 updateItemCosts", "show",
			"set Main Camera reduceWeaponCost false", "click Weapon1 updateItemCosts", "show",
			"set Main Camera reduceWeaponCost true", "click Weapon1 updateItemCosts", "click Weapon1 purchaseItem", "show Player");
		string[] shows = output.Split ("scene RunesMainScene");
		// Worked price for Weapon1 at level 2, base 660: prestige 0.1 alone gives 660 × 0.9 = 594,
		// and adding reduceWeaponCost gives 660 × 0.7 = 462. With 500 gold only 462 is affordable,
		// which flips the button, and buying at 462 leaves 500 − 462 = 38.
		Assert.Contains ("Weapon1 Cost text=\"462\"", shows [1]);
		Assert.Contains ("Weapon1 Button sprite=UpgradeButton", shows [1]);
		Assert.Contains ("Weapon1 Cost text=\"594\"", shows [2]);
		Assert.Contains ("Weapon1 Button sprite=CantUpgradeButton", shows [2]);
		Assert.Contains ("playerGold = 38", shows [2]);

		string capped = Play.Run ("Wpn1=5", "set Player playerGold 5000", "show", "click Weapon1 purchaseItem", "show Player");
		// At level 5 the price is blank and a purchase changes nothing: gold stays 5000 and Wpn1
		// stays 5.
		Assert.Contains ("Weapon1 Cost text=\"\"", capped);
		Assert.Contains ("Weapon1 DMG text=\"38 DMG\"", capped);
		Assert.Contains ("Weapon1 Button sprite=NullButton", capped);
		Assert.Contains ("playerGold = 5000", capped);
		Assert.Contains ("\nWpn1=5", capped);
	}

	[Fact]
	public void ItemRarityFollowsTheNumberOfBonuses ()
	{
		string output = Play.Run ("HelmName=Hood;HelmMods=0|0|0|0|0|0|1.5|0;ChestName=Vest;ChestMods=0|0|0|250|3.5|0|0|0;"
			+ "ArmsName=Bracers;ArmsMods=1000000|0|12|0|0|2500|0|0;LegsName=Boots;LegsMods=1|2|3|4|0|0|0|0;"
			+ "CapeName=Cape;CapeMods=0|0|0|0|0|0|0|0;CharmName=Ring;CharmMods=1|1|1|1|1|0|0|0", "show");
		// Name colour and border follow the count of nonzero mods: one gives #7F603BFF and Common,
		// two #36FD40FF, three #1F63ECFF and four #8827F8FF with Epic. With none or five the name
		// lacks an opening colour tag, and five gives a null border.
		Assert.Contains ("Helm Name text=\"<color=#7F603BFF>Hood</color>\"", output);
		Assert.Contains ("Helm Border sprite=Common", output);
		// Mod slots map to labels by position: 0 Health, 1 Weapon Dmg, 2 Spell Dmg, 3 Gold per
		// Kill, 4 EXP per Kill, 5 HP/sec, 6 Spell Cast Rate (with an s), 7 Chance to Crit. Unused
		// attribute lines print without text.
		Assert.Contains ("Helm Attribute0 text=\"+ 1.5s Spell Cast Rate\"", output);
		Assert.Contains ("Helm Attribute1\n", output);

		Assert.Contains ("Chest Name text=\"<color=#36FD40FF>Vest</color>\"", output);
		Assert.Contains ("Chest Attribute0 text=\"+ 250% Gold per Kill\"", output);
		Assert.Contains ("Chest Attribute1 text=\"+ 3.5% EXP per Kill\"", output);

		Assert.Contains ("Arms Name text=\"<color=#1F63ECFF>Bracers</color>\"", output);
		// Large mod values are shortened as setDmg does: 1000000 reads 1M and 2500 reads 2.5K.
		Assert.Contains ("Arms Attribute0 text=\"+ 1M Health\"", output);
		Assert.Contains ("Arms Attribute1 text=\"+ 12% Spell Dmg\"", output);
		Assert.Contains ("Arms Attribute2 text=\"+ 2.5K HP/sec\"", output);

		Assert.Contains ("Legs Name text=\"<color=#8827F8FF>Boots</color>\"", output);
		Assert.Contains ("Legs Border sprite=Epic", output);
		Assert.Contains ("Legs Attribute1 text=\"+ 2% Weapon Dmg\"", output);
		Assert.Contains ("Legs Attribute3 text=\"+ 4% Gold per Kill\"", output);

		Assert.Contains ("Cape Name text=\"Cape</color>\"", output);
		Assert.Contains ("Cape Attribute0\n", output);

		Assert.Contains ("Charm Name text=\"Ring</color>\"", output);
		Assert.Contains ("Charm Border sprite=null", output);
		Assert.Contains ("Charm Attribute4 text=\"+ 1% EXP per Kill\"", output);
	}
}
