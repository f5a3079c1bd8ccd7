/*
 * Loads the weapon table rows and the saved unlock states, then greys out each listed weapon whose
 * predecessor is not yet at state 2, leaving weapon 0 always open. When the saved WpnArray is
 * empty, the state starts as 31 zeros. Row getters read one column of the row whose index is the
 * weapon number, and two of them map the BKG and SWORD columns to sprites by index. Unlock changes
 * persist only once writeWpnArray is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's weapon table (Resources/Weapons.csv, one row per weapon 0 to LVCAP + 2), which weapons
/// are unlocked, and the character icon they dress.
/// </summary>
public class MasterWeaponList : MonoBehaviour
{
	public List<Dictionary<string, object>> data = new List<Dictionary<string, object>> ();
	public List<WeaponUpgrades> weaponList = new List<WeaponUpgrades> ();
	public List<Sprite> swordBkgList = new List<Sprite> ();

	public GameObject playerObj;
	public ClothePlayer clothePlayerButton;
	public Image characterIconBkg;
	public GameObject unlockAnim;

	// 2 marks a weapon fully upgraded, which unlocks the next one.
	public int[] unlockedWpnArray;

	void Awake ()
	{
		this.data = CSVReader.Read ("Weapons");
		this.unlockedWpnArray = PlayerPrefsX.GetIntArray ("WpnArray");
		if (this.unlockedWpnArray.Length == 0)
		{
			this.unlockedWpnArray = new int[MainMenu.LVCAP + 3];
		}
		updateWeaponAvailability ();
	}

	public double getWpnCost (int num)
	{
		return (double)this.data [num] ["COST"];
	}

	public string getWpnName (int num)
	{
		return (string)this.data [num] ["NAME"];
	}

	public double getWpnDmg (int num)
	{
		return (double)this.data [num] ["DMG"];
	}

	public int getSwordBkgNum (int num)
	{
		// CSV numbers arrive boxed as double, so the double unbox comes before the int cast; a BKG
		// of 2 selects swordBkgList[2].
		return (int)(double)this.data [num] ["BKG"];
	}

	public Sprite getSwordBkg (int num)
	{
		return this.swordBkgList [getSwordBkgNum (num)];
	}

	public int getCharSword (int num)
	{
		return (int)(double)this.data [num] ["SWORD"];
	}

	public Sprite getSwordIcon (int num)
	{
		return this.clothePlayerButton.swordSprites [getCharSword (num)];
	}

	public void writeWpnArray ()
	{
		PlayerPrefsX.SetIntArray ("WpnArray", this.unlockedWpnArray);
	}

	public void updateWeaponAvailability ()
	{
		foreach (WeaponUpgrades weapon in this.weaponList)
		{
			// Weapon 3 opens when unlockedWpnArray[2] is 2, that is when weapon 2 is at state 2.
			bool unlocked = weapon.itemNumber == 0 || this.unlockedWpnArray [weapon.itemNumber - 1] == 2;
			weapon.GreyScreen.gameObject.SetActive (!unlocked);
		}
	}

	public void updatePrices ()
	{
		foreach (WeaponUpgrades weapon in this.weaponList)
		{
			weapon.updateItemCosts ();
		}
	}

	public void setCharacterIconBkg (int num)
	{
		this.characterIconBkg.sprite = this.swordBkgList [num];
	}

	public void unlockWeaponAnim (Transform button, Sprite sprite, Transform sword)
	{
		this.unlockAnim.transform.position = button.position;
		this.unlockAnim.GetComponent<Image> ().sprite = sprite;
		this.unlockAnim.SetActive (true);
	}
}
