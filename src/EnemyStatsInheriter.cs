/*
 * Loads per-level enemy stats and scenery from a CSV table and keeps them in one object that
 * survives scene loads. Awake enforces a single instance, restores the saved level and calls
 * loadLevel. loadLevel calls assignEnemyStats, which re-reads the table into data, then fills
 * enemyArray and swaps the sprites on five scrolling renderers. applyLevelSettings runs last and
 * sets their draw order. Dungeon mode replaces the stats and enemies with rows picked at random
 * and saved, so they stay the same between sessions. getItemName reads other columns of the same
 * data, so it only works after a level has been loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using EnumTypes;
using System;
using CodeStage.AntiCheat.Detectors; 

public class EnemyStatsInheriter : MonoBehaviour {

	public static EnemyStatsInheriter Instance { get { return instance; } }

	/// <summary>
	/// Set by the first Awake to run; any later copy destroys itself, so this always refers to the
	/// surviving object.
	/// </summary>
	private static EnemyStatsInheriter instance = null;

	public GameObject IdleTimeAway;

	public SpriteRenderer pathTexture;
	public SpriteRenderer scrollingDirtGroundTexture;
	public SpriteRenderer scrollingForemostDirtGroundTexture;
	public SpriteRenderer backgroundTexture;
	public SpriteRenderer foregroundTexture;
	public Sprite transparentTexture;

	public GameObject scrollingGround;
	public GameObject scrollingFrontMostGround;

	/// <summary>
	/// One dictionary per CSV row, keyed by column header. Each level's stats sit at row level - 1.
	/// </summary>
	public List<Dictionary<string, object>> data = new List<Dictionary<string, object>> ();

	public List<Sprite> backgroundsList = new List<Sprite>();
	public List<Sprite> pathList = new List<Sprite> ();
	public List<Sprite> foregroundList = new List<Sprite>();
	public List<Sprite> dirtgroundList = new List<Sprite>();

	public int CurrentLevel;

	public int Enemy1Type;
	public double Enemy1Health;
	public double Enemy1Damage;
	public double Enemy1Rank;
	public int Enemy1Int;
	public double Enemy1Gold;

	public int Enemy2Type;
	public int Enemy2Health;
	public int Enemy2Damage;
	public int Enemy2Rank;
	public int Enemy2Int;

	public int Enemy3Type;
	public int Enemy3Health;
	public int Enemy3Damage;
	public int Enemy3Rank;
	public int Enemy3Int;

	public int[] enemyArray = new int[5];

	//enemyArray[0] = enemy 1, 
	//enemyArray[1] = enemy 2, 
	//enemyArray[2] = enemy 3, 
	//enemyArray[3] = boss.

	public bool dimensionalFX = false;
	public bool dungeonMode;
	public bool dungeonModeBonus;

	/// <summary>
	/// Runs before Start, so the stats and sprites are in place before other scripts read them in
	/// their own Start.
	/// </summary>
	void Awake ()
	{
		if (instance != null && instance != this)
		{
			Destroy (this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad (gameObject);

		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run saves level 1 rather than
		// level 0, which would index row -1.
		if (PlayerPrefs.GetInt ("CurrentLevel") == 0) {
			PlayerPrefs.SetInt ("CurrentLevel", 1);
		} 

		
		CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");
		loadLevel (CurrentLevel);

	}

	// Use this for initialization
	void Start () {

		// Skipped until the first boss has been fought, and always skipped in dungeon mode.
		if (PlayerPrefs.GetInt ("FoughtFirstBoss") == 0 || dungeonMode == true) 
		{
			return;
		}
		else if (PlayerPrefs.GetInt ("CurrentLevel") < MainMenu.LVCAP - 1) 
		{
			// The result is treated as milliseconds counted from the NTP epoch, built on the next
			// line. The local clock's UTC time is then compared with it.
			double currentTime = TimeCheatingDetector.GetOnlineTime ("pool.ntp.org");
			DateTime onlineTime = new DateTime (1900, 1, 1).AddMilliseconds (currentTime);
			TimeSpan span = DateTime.Now.ToUniversalTime ().Subtract (onlineTime);
			// The absolute value makes a local clock that runs ahead or behind count the same. A
			// 30-minute gap either way shows the IdleTimeAway panel; a gap of 120 minutes or more
			// does not.
			double MinutesAway = Math.Abs (span.TotalMinutes);
			
			if (MinutesAway < 120) 
			{
				IdleTimeAway.SetActive (true);
			} 
		}
	}

	/// <summary>
	/// Re-reads the whole CSV on every call, so any earlier edits to data are lost. Each cast
	/// unboxes a cell, so a cell that is not stored as a double throws InvalidCastException.
	/// </summary>
	public void assignEnemyStats()
	{
		data = CSVReader.Read ("RuneIdleClicker");
		
		// Levels start at 1 and rows at 0, so level 3 reads row 2.
		Enemy1Health = (double)data [CurrentLevel - 1] ["HP"];
		Enemy1Damage = (double)data [CurrentLevel - 1] ["ENMYDMG"];
		Enemy1Rank = (double)data [CurrentLevel - 1] ["RANK"];
		Enemy1Gold = (double)data [CurrentLevel - 1] ["GOLD"];
	}

	public string getItemName(int ItemType)

	{
		string ItemTypeName = string.Empty;

		string ItemFirstAffix = string.Empty;

		string ItemSecondAffix = string.Empty;

	
		// The int form of Random.Range excludes its upper bound, so CapeRow is 0–4, HeadRow and
		// ChestRow are 0–7, and AffixRow is 0–27. These ranges must not run past the rows that
		// have text in each column.
		int CapeRow = UnityEngine.Random.Range (0, 5);
		int LegsRow = UnityEngine.Random.Range (0, 6);
		int ArmRow = UnityEngine.Random.Range (0,7);
		int HeadRow = UnityEngine.Random.Range (0,8);
		int ChestRow = UnityEngine.Random.Range (0,8);
		int AffixRow = UnityEngine.Random.Range (0,28);

		// Types 0–5 are head, chest, arm, legs, cape and ring. Any other value leaves all three
		// strings empty and returns " of  ".
		if (ItemType == 0 ) 
		{
			ItemTypeName = (string)data [HeadRow] ["HEAD"];
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];

		}

		if (ItemType == 1) 
		{
			ItemTypeName = (string)data [ChestRow] ["CHEST"];
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];
		}

		if (ItemType == 2) 
		{
			ItemTypeName = (string)data [ArmRow] ["ARM"];
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];
		}

		if (ItemType == 3) 
		{
			ItemTypeName = (string)data [LegsRow] ["LEGS"];
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];
		}

		if (ItemType == 4) 
		{
			ItemTypeName = (string)data [CapeRow] ["CAPE"];
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];
		}

		if (ItemType == 5) 
		{
			ItemTypeName = "Ring";
			// Both affixes come from the same random row, so ADD1 and ADD2 are always paired as
			// they appear in the table.
			ItemFirstAffix = (string)data [AffixRow] ["ADD1"];
			ItemSecondAffix = (string)data [AffixRow] ["ADD2"];
		}


		// For example, type 1 with ChestRow 4 and AffixRow 10 gives CHEST[4] + " of " + ADD1[10] +
		// " " + ADD2[10].
		string FinalItemName = ItemTypeName + " of " + ItemFirstAffix + " " + ItemSecondAffix;

		
		return FinalItemName;
	}



	/// <summary>
	/// Renderers not assigned in the Inspector are looked up by object name. The scene must contain
	/// those five objects, or GetComponent runs on null.
	/// </summary>
	public void loadLevel(int Level){

		dimensionalFX = false;

		//Background holder
		if (this.backgroundTexture == null) {
			this.backgroundTexture = GameObject.Find ("ScrollingBackground").GetComponent<SpriteRenderer> ();
		}


		if (this.foregroundTexture == null) {
			this.foregroundTexture = GameObject.Find ("ScrollingForeground").GetComponent<SpriteRenderer> ();
		}

		if (this.pathTexture == null) {
			this.pathTexture = GameObject.Find ("ScrollingPath").GetComponent<SpriteRenderer> ();
		}
		
		if (this.scrollingDirtGroundTexture == null) {
			this.scrollingDirtGroundTexture = GameObject.Find ("Ground").GetComponent<SpriteRenderer> ();
		}
		
		if (this.scrollingForemostDirtGroundTexture == null) {
			this.scrollingForemostDirtGroundTexture = GameObject.Find ("ForefrontGround").GetComponent<SpriteRenderer> ();
		}

		// CurrentLevel must be set before assignEnemyStats, which reads the row for it.
		CurrentLevel = Level;
		assignEnemyStats ();

		enemyArray[0] = (int)(double)data [CurrentLevel - 1] ["E1"]; 
		enemyArray[1] = (int)(double)data [CurrentLevel - 1] ["E2"]; 
		enemyArray[2] = (int)(double)data [CurrentLevel - 1] ["E3"]; 
		
		// At level 1, slot 3 keeps whatever it held before, which is 0 on a fresh object.
		if (Level > 1) {
			enemyArray [3] = (int)(double)data [CurrentLevel - 1] ["BOSSM"];
		}

		if (this.dungeonMode == true) {
			// In dungeon mode, enemy slot 0 is fixed at 33 and slots 1–3 are taken from the saved
			// dungeon rows below.
			enemyArray [0] = 33;
			int[] dungeonArray = PlayerPrefsX.GetIntArray ("DungeonArray");
			int[] dungeonArrayBonus = PlayerPrefsX.GetIntArray ("BonusDungeonArray");
			// Each dungeon is generated only when nothing is saved for it. Each enemy row is 1–32,
			// and the last element holds the level at that moment (plus 2 for the bonus dungeon).
			if (dungeonArray.Length == 0) {
				int DungeonEnemy1 = UnityEngine.Random.Range (1, 33);
				int DungeonEnemy2 = UnityEngine.Random.Range (1, 33);
				int DungeonEnemy3 = UnityEngine.Random.Range (1, 33);
				int dungeonLevelNormal = PlayerPrefs.GetInt ("CurrentLevel");
				dungeonArray = new int[] { DungeonEnemy1, DungeonEnemy2, DungeonEnemy3, dungeonLevelNormal };
				PlayerPrefsX.SetIntArray ("DungeonArray", dungeonArray);

			}

			if (dungeonArrayBonus.Length == 0) {
				int DungeonEnemy1 = UnityEngine.Random.Range (1, 33);
				int DungeonEnemy2 = UnityEngine.Random.Range (1, 33);
				int DungeonEnemy3 = UnityEngine.Random.Range (1, 33);

				int dungeonLevelBonus = PlayerPrefs.GetInt ("CurrentLevel");
				dungeonArrayBonus = new int[] { DungeonEnemy1, DungeonEnemy2, DungeonEnemy3, dungeonLevelBonus + 2};
				PlayerPrefsX.SetIntArray ("BonusDungeonArray", dungeonArrayBonus);
				
			}

			if (this.dungeonModeBonus == false) 
			{
				// The saved level is used as the row index without subtracting 1. A level 5
				// dungeon therefore reads row 5, and the bonus dungeon reads row 7, while normal
				// level 5 reads row 4. These lines overwrite the stats assignEnemyStats just set.
				Enemy1Health = (double)data [dungeonArray [3]] ["HP"];
				Enemy1Damage = (double)data [dungeonArray [3]] ["ENMYDMG"];
				Enemy1Rank = (double)data [dungeonArray [3]] ["RANK"];
				Enemy1Gold = (double)data [dungeonArray [3]] ["GOLD"];
				enemyArray [1] = (int)(double)data [dungeonArray [1]] ["BOSSM"];
				enemyArray [2] = (int)(double)data [dungeonArray [2]] ["BOSSM"];
				enemyArray [3] = (int)(double)data [dungeonArray [3]] ["BOSSM"];

				// Dungeon scenery always comes from fixed row 19 (row 23 for the bonus dungeon),
				// whatever the level.
				pathTexture.sprite = pathList [(int)(double)data [19] ["PATH"]];
				backgroundTexture.sprite = backgroundsList [(int)(double)data [19] ["BKG"]];
				foregroundTexture.sprite = foregroundList [(int)(double)data [19] ["FRG"]];
				scrollingDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [19] ["GRND"]];
				scrollingForemostDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [19] ["GRND"]];
				applyLevelSettings ((int)(double)data [19] ["STNG"]);
			}

			if (this.dungeonModeBonus == true) 
			{
				Enemy1Health = (double)data [dungeonArrayBonus [3]] ["HP"];
				Enemy1Damage = (double)data [dungeonArrayBonus [3]] ["ENMYDMG"];
				Enemy1Rank = (double)data [dungeonArrayBonus [3]] ["RANK"];
				Enemy1Gold = (double)data [dungeonArrayBonus [3]] ["GOLD"];
				enemyArray [1] = (int)(double)data [dungeonArrayBonus [1]] ["BOSSM"];
				enemyArray [2] = (int)(double)data [dungeonArrayBonus [2]] ["BOSSM"];
				enemyArray [3] = (int)(double)data [dungeonArrayBonus [3]] ["BOSSM"];
				
				pathTexture.sprite = pathList [(int)(double)data [23] ["PATH"]];
				backgroundTexture.sprite = backgroundsList [(int)(double)data [23] ["BKG"]];
				foregroundTexture.sprite = foregroundList [(int)(double)data [23] ["FRG"]];
				scrollingDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [23] ["GRND"]];
				scrollingForemostDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [23] ["GRND"]];
				applyLevelSettings ((int)(double)data [23] ["STNG"]);
			}
		
		}

		if (this.dungeonMode == false) {

			pathTexture.sprite = pathList [(int)(double)data [CurrentLevel - 1] ["PATH"]];
			backgroundTexture.sprite = backgroundsList [(int)(double)data [CurrentLevel - 1] ["BKG"]];
			foregroundTexture.sprite = foregroundList [(int)(double)data [CurrentLevel - 1] ["FRG"]];
			scrollingDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [CurrentLevel - 1] ["GRND"]];
			scrollingForemostDirtGroundTexture.sprite = dirtgroundList [(int)(double)data [CurrentLevel - 1] ["GRND"]];

			// Must run after the sprites are assigned, because it can replace one of the two
			// ground sprites with transparentTexture.
			applyLevelSettings ((int)(double)data [CurrentLevel - 1] ["STNG"]);
		}
	}

	/// <summary>
	/// Background stays lowest at -50 and ground at -49. Settings 0 and 2 draw the path (-39) over
	/// the foreground (-43); settings 1 and 3 reverse this. Settings 0 and 3 blank the foremost
	/// ground, while 1 and 2 blank the scrolling ground. Any other value changes nothing.
	/// </summary>
	public void applyLevelSettings(int levelSetting)
	{
		switch(levelSetting)
		{
		case 0:
			
			pathTexture.sortingOrder = -39;
			scrollingDirtGroundTexture.sortingOrder = -49;
			foregroundTexture.sortingOrder = -43;
			backgroundTexture.sortingOrder = -50;
			scrollingForemostDirtGroundTexture.sprite = transparentTexture;
			
			break;
			
		case 1:
			pathTexture.sortingOrder = -43;
			scrollingDirtGroundTexture.sortingOrder = -49;
			foregroundTexture.sortingOrder = -39;
			backgroundTexture.sortingOrder = -50;
			scrollingDirtGroundTexture.sprite = transparentTexture;
			
			break;
			
		case 2:
			pathTexture.sortingOrder = -39;
			scrollingDirtGroundTexture.sortingOrder = -49;
			foregroundTexture.sortingOrder = -43;
			backgroundTexture.sortingOrder = -50;
			scrollingDirtGroundTexture.sprite = transparentTexture;
			break;
			
		case 3:
			pathTexture.sortingOrder = -43;
			scrollingDirtGroundTexture.sortingOrder = -49;
			foregroundTexture.sortingOrder = -39;
			backgroundTexture.sortingOrder = -50;
			scrollingForemostDirtGroundTexture.sprite = transparentTexture;
			break;
		} 
	}
}
