/*
 * Keeps one equipment slot's name, color, eight stat modifiers and armor level in PlayerPrefs,
 * under keys built from the GameObject's name, and shows them in the slot's icon, its
 * rarity-colored name and its attribute labels. On Start, loadMods reads the stored values and
 * parses the modifier strings into the double fields. It then calls getSprite and getAttributes to
 * refresh the UI. saveMods and clearMods write the keys back, but clearMods changes only storage,
 * so the fields keep their contents until the next loadMods. openAttributeViewer copies this
 * slot's data into another ItemSlots under the viewer object and reloads it there.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlots : MonoBehaviour
{
	private void Start()
	{
		this.loadMods();
	}

	public void saveMods()
	{
		// Each key is the GameObject name plus a suffix, so two slots with the same name share one
		// saved record. Only the string array is stored for modifiers; the double fields are
		// rebuilt from it on load.
		PlayerPrefs.SetString(base.gameObject.name + "Name", this.itemName);
		PlayerPrefsX.SetColor(base.gameObject.name + "Color", this.itemColor);
		PlayerPrefsX.SetStringArray(base.gameObject.name + "Mods", this.arrayOfMods);
		// armorLevel is kept under the "Sprite" suffix because getSprite uses it to choose the
		// icon.
		PlayerPrefs.SetInt(base.gameObject.name + "Sprite", this.armorLevel);
	}

	public void loadMods()
	{
		this.itemName = PlayerPrefs.GetString(base.gameObject.name + "Name");
		this.itemColor = PlayerPrefsX.GetColor(base.gameObject.name + "Color");
		this.arrayOfMods = PlayerPrefsX.GetStringArray(base.gameObject.name + "Mods");
		this.armorLevel = PlayerPrefs.GetInt(base.gameObject.name + "Sprite");
		// A non-empty array is read by fixed position: 0 HP, 1 ATK, 2 MAG, 3 GOLD, 4 EXP, 5 LS, 6
		// CR, 7 CRIT. getAttributes uses the same order for its labels.
		if (this.arrayOfMods.Length != 0)
		{
			this.HPmod = double.Parse(this.arrayOfMods[0]);
			this.ATKmod = double.Parse(this.arrayOfMods[1]);
			this.MAGmod = double.Parse(this.arrayOfMods[2]);
			this.GOLDmod = double.Parse(this.arrayOfMods[3]);
			this.EXPmod = double.Parse(this.arrayOfMods[4]);
			this.LSmod = double.Parse(this.arrayOfMods[5]);
			this.CRmod = double.Parse(this.arrayOfMods[6]);
			this.CRITmod = double.Parse(this.arrayOfMods[7]);
		}
		else
		{
			// With nothing stored, an array of eight nulls is used. getAttributes skips nulls, the
			// double fields keep their previous values, and openAttributeViewer does nothing while
			// entry 0 is null.
			this.arrayOfMods = new string[8];
		}
		// getAttributes prints the double fields set above, so it has to run after the parsing.
		this.getSprite();
		this.getAttributes();
	}

	public void clearMods()
	{
		// Every entry becomes "0", which getAttributes does not count, so after a reload the slot
		// has modCount 0 and shows no attribute labels.
		for (int i = 0; i < this.arrayOfMods.Length; i++)
		{
			this.arrayOfMods[i] = "0";
		}
		PlayerPrefs.SetString(base.gameObject.name + "Name", string.Empty);
		// The stored color goes back to gray, the same as the field's default.
		PlayerPrefsX.SetColor(base.gameObject.name + "Color", Color.gray);
		PlayerPrefsX.SetStringArray(base.gameObject.name + "Mods", this.arrayOfMods);
		PlayerPrefs.SetInt(base.gameObject.name + "Sprite", 0);
	}

	public void getAttributes()
	{
		// modCount is the number of non-null entries whose parsed value is above zero; for {"5",
		// "0", "12", null, ...} it is 2.
		int modCount = 0;
		string borderColor = string.Empty;
		for (int i = 0; i < this.arrayOfMods.Length; i++)
		{
			if (this.arrayOfMods[i] != null && double.Parse(this.arrayOfMods[i]) > 0.0)
			{
				modCount++;
			}
		}
		// All labels are switched off first so that the fill loop below can find free ones by
		// their enabled flag.
		for (int j = 0; j < this.AttributeList.Count; j++)
		{
			this.AttributeList[j].enabled = false;
		}
		// modCount 1 to 4 picks Common, Uncommon, Rare or Epic and RaritySprites index modCount−1;
		// for example, 2 gives green "(Uncommon)" and RaritySprites[1]. 0 gives a fully
		// transparent border, and counts above 4 match no case, so the rarity fields keep their
		// earlier values.
		switch (modCount)
		{
		case 0:
			borderColor = "#FFFFFF00";
			break;
		case 1:
			this.itemRarity = "<color=#7F603BFF>";
			this.itemRaritySuffix = "(Common)";
			if (this.IconRarityBorder != null)
			{
				this.IconRarityBorder.sprite = this.inventoryScript.RaritySprites[0];
			}
			borderColor = "#7F603BFF";
			break;
		case 2:
			this.itemRarity = "<color=#36FD40FF>";
			this.itemRaritySuffix = "(Uncommon)";
			if (this.IconRarityBorder != null)
			{
				this.IconRarityBorder.sprite = this.inventoryScript.RaritySprites[1];
			}
			borderColor = "#36FD40FF";
			break;
		case 3:
			this.itemRarity = "<color=#1F63ECFF>";
			this.itemRaritySuffix = "(Rare)";
			if (this.IconRarityBorder != null)
			{
				this.IconRarityBorder.sprite = this.inventoryScript.RaritySprites[2];
			}
			borderColor = "#1F63ECFF";
			break;
		case 4:
			this.itemRarity = "<color=#8827F8FF>";
			this.itemRaritySuffix = "(Epic)";
			if (this.IconRarityBorder != null)
			{
				this.IconRarityBorder.sprite = this.inventoryScript.RaritySprites[3];
			}
			borderColor = "#8827F8FF";
			break;
		}
		// The rarity string opens a TextMeshPro color tag, and this closing tag ends it.
		this.itemNameTMPro.text = this.itemRarity + this.itemName + "</color>";
		if (this.PopOutBorderImg != null)
		{
			if (ColorUtility.TryParseHtmlString(borderColor, out Color color))
			{
				this.PopOutBorderImg.color = color;
			}
		}
		if (this.IconRarityBorder != null)
		{
			if (ColorUtility.TryParseHtmlString(borderColor, out Color color2))
			{
			}
		}
		// Each positive modifier, in index order, takes the first disabled label among the first
		// modCount labels. Exactly modCount entries are positive, so labels 0 to modCount−1 fill
		// in modifier order: with HP and MAG set, label 0 shows Health and label 1 shows Spell
		// Dmg. The text uses the double fields, not the strings that were counted.
		for (int k = 0; k < this.arrayOfMods.Length; k++)
		{
			if (this.arrayOfMods[k] != null && double.Parse(this.arrayOfMods[k]) > 0.0)
			{
				if (k == 0)
				{
					for (int l = 0; l < modCount; l++)
					{
						if (!this.AttributeList[l].enabled)
						{
							this.AttributeList[l].text = "+ " + LargeNumConverter.setDmg(this.HPmod) + " Health";
							this.AttributeList[l].enabled = true;
							break;
						}
					}
				}
				if (k == 1)
				{
					for (int m = 0; m < modCount; m++)
					{
						if (!this.AttributeList[m].enabled)
						{
							this.AttributeList[m].text = "+ " + LargeNumConverter.setDmg(this.ATKmod) + "% Weapon Dmg";
							this.AttributeList[m].enabled = true;
							break;
						}
					}
				}
				if (k == 2)
				{
					for (int n = 0; n < modCount; n++)
					{
						if (!this.AttributeList[n].enabled)
						{
							this.AttributeList[n].text = "+ " + LargeNumConverter.setDmg(this.MAGmod) + "% Spell Dmg";
							this.AttributeList[n].enabled = true;
							break;
						}
					}
				}
				if (k == 3)
				{
					for (int num2 = 0; num2 < modCount; num2++)
					{
						if (!this.AttributeList[num2].enabled)
						{
							this.AttributeList[num2].text = "+ " + LargeNumConverter.setDmg(this.GOLDmod) + "% Gold per Kill";
							this.AttributeList[num2].enabled = true;
							break;
						}
					}
				}
				if (k == 4)
				{
					for (int num3 = 0; num3 < modCount; num3++)
					{
						if (!this.AttributeList[num3].enabled)
						{
							// EXP, cast rate and crit are printed as plain doubles, not through
							// LargeNumConverter.setDmg.
							this.AttributeList[num3].text = "+ " + this.EXPmod + "% EXP per Kill";
							this.AttributeList[num3].enabled = true;
							break;
						}
					}
				}
				if (k == 5)
				{
					for (int num4 = 0; num4 < modCount; num4++)
					{
						if (!this.AttributeList[num4].enabled)
						{
							this.AttributeList[num4].text = "+ " + LargeNumConverter.setDmg(this.LSmod) + " HP/sec";
							this.AttributeList[num4].enabled = true;
							break;
						}
					}
				}
				if (k == 6)
				{
					for (int num5 = 0; num5 < modCount; num5++)
					{
						if (!this.AttributeList[num5].enabled)
						{
							this.AttributeList[num5].text = "+ " + this.CRmod.ToString() + "s Spell Cast Rate";
							this.AttributeList[num5].enabled = true;
							break;
						}
					}
				}
				if (k == 7)
				{
					for (int num6 = 0; num6 < modCount; num6++)
					{
						if (!this.AttributeList[num6].enabled)
						{
							this.AttributeList[num6].text = "+ " + this.CRITmod + "% Chance to Crit";
							this.AttributeList[num6].enabled = true;
							break;
						}
					}
				}
			}
		}
	}

	public void openAttributeViewer()
	{
		// The true argument lets it find the component while the viewer is still inactive.
		ItemSlots componentInChildren = this.attributeViewer.GetComponentInChildren<ItemSlots>(true);
		if (this.arrayOfMods[0] != null)
		{
			// The copy goes through the child's own PlayerPrefs keys because loadMods reads from
			// storage. Only Name and Mods are written, so the child's color and armor level come
			// from its own saved keys.
			this.arrayOfMods.CopyTo(componentInChildren.arrayOfMods, 0);
			PlayerPrefs.SetString(componentInChildren.gameObject.name + "Name", this.itemName);
			PlayerPrefsX.SetStringArray(componentInChildren.gameObject.name + "Mods", componentInChildren.arrayOfMods);
			componentInChildren.loadMods();
			componentInChildren.getAttributes();
			int modCount = 0;
			for (int i = 0; i < this.arrayOfMods.Length; i++)
			{
				if (this.arrayOfMods[i] != null && double.Parse(this.arrayOfMods[i]) > 0.0)
				{
					modCount++;
				}
			}
			// The viewer is shown only when at least one modifier is above zero.
			if (modCount > 0)
			{
				this.attributeViewer.SetActive(true);
			}
			else
			{
				this.attributeViewer.SetActive(false);
			}
		}
	}

	public void closeAttributeViewer()
	{
		this.attributeViewer.SetActive(false);
	}

	public void getSprite()
	{
		// Each armor type maps armorLevel to a dictSprites key. A level with no case, such as 0,
		// or 1 for Helm and Cape, leaves ArmorImage's current sprite in place.
		if (this.ArmorEnum == ArmorType.Helm)
		{
			switch (this.armorLevel)
			{
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["WolfHelmFound"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["RoyalHelmFound"];
				break;
			case 4:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["KnightHelmFound"];
				break;
			case 5:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["DragonHelmFound"];
				break;
			}
		}
		if (this.ArmorEnum == ArmorType.Chest)
		{
			switch (this.armorLevel)
			{
			case 1:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["NoviceTorsoFound"];
				break;
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["WolfTorso"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["RoyalTorso"];
				break;
			case 4:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["KnightTorso"];
				break;
			case 5:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["DragonTorso"];
				break;
			}
		}
		if (this.ArmorEnum == ArmorType.Arms)
		{
			switch (this.armorLevel)
			{
			case 1:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["NoviceGauntletsFound"];
				break;
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["WolfGauntletsFound"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["RoyalGauntletsFound"];
				break;
			case 4:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["KnightGauntletsFound"];
				break;
			case 5:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["DragonGauntletsFound"];
				break;
			}
		}
		if (this.ArmorEnum == ArmorType.Legs)
		{
			switch (this.armorLevel)
			{
			case 1:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["NoviceBoots"];
				break;
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["WolfBoots"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["RoyalBoots"];
				break;
			case 4:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["KnightBoots"];
				break;
			case 5:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["DragonBoots"];
				break;
			}
		}
		if (this.ArmorEnum == ArmorType.Cape)
		{
			switch (this.armorLevel)
			{
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["WolfCape"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["RoyalCape"];
				break;
			case 4:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["KnightCape"];
				break;
			case 5:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["DragonCape"];
				break;
			}
		}
		// Charm has cases only for levels 1 to 3.
		if (this.ArmorEnum == ArmorType.Charm)
		{
			switch (this.armorLevel)
			{
			case 1:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["BronzeRing"];
				break;
			case 2:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["SilverRing"];
				break;
			case 3:
				this.ArmorImage.sprite = this.inventoryScript.dictSprites["GoldRing"];
				break;
			}
		}
	}

	public ArmorType ArmorEnum;

	public List<Sprite> ArmorSprites = new List<Sprite>();

	/// <summary>
	/// Saved under the "Sprite" key; getSprite reads it as a level from 1 to 5.
	/// </summary>
	public int armorLevel;

	public Inventory inventoryScript;

	/// <summary>
	/// Eight numeric strings in the order loadMods parses them; each value above zero counts toward
	/// rarity.
	/// </summary>
	public string[] arrayOfMods;

	public Image ArmorImage;

	public Image PopOutBorderImg;

	public string itemName;

	public TextMeshProUGUI itemNameTMPro;

	/// <summary>
	/// Filled from the front by getAttributes, one label per positive modifier.
	/// </summary>
	public List<TextMeshProUGUI> AttributeList = new List<TextMeshProUGUI>();

	public Color itemColor = Color.gray;

	public Image IconRarityBorder;

	public double HPmod;

	public double ATKmod;

	public double MAGmod;

	public double GOLDmod;

	public double EXPmod;

	public double LSmod;

	public double CRmod;

	public double CRITmod;

	/// <summary>
	/// Opening color tag set by getAttributes; itemRaritySuffix holds the matching rarity word.
	/// </summary>
	public string itemRarity;

	public string itemRaritySuffix;

	/// <summary>
	/// Object whose child ItemSlots shows a copy of this slot when openAttributeViewer runs.
	/// </summary>
	public GameObject attributeViewer;

	public enum ArmorType
	{
		Helm,
		Chest,
		Arms,
		Legs,
		Cape,
		Charm
	}
}
