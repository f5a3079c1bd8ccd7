/*
 * Keeps rarity sprites and, from Awake, every sprite under SpritesForArmor keyed by name; a
 * repeated name keeps the last.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
	// Common, Uncommon, Rare, Epic.
	public List<Sprite> RaritySprites = new List<Sprite> ();

	public Dictionary<string, Sprite> dictSprites = new Dictionary<string, Sprite> ();

	void Awake ()
	{
		foreach (Sprite sprite in Resources.LoadAll<Sprite> ("SpritesForArmor"))
		{
			this.dictSprites [sprite.name] = sprite;
		}
	}
}
