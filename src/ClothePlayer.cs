using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts the saved sword (PlayerPrefs "Sword") on the character icon and on the animated player.
/// </summary>
public class ClothePlayer : MonoBehaviour
{
	public List<Sprite> swordSprites = new List<Sprite> ();
	public Image characterIconSword;
	public SpriteRenderer animatedPlayerSword;

	public void putOnClothes ()
	{
		this.characterIconSword.sprite = this.swordSprites [PlayerPrefs.GetInt ("Sword")];
	}

	public void refreshAnimatedPlayerClothes ()
	{
		this.animatedPlayerSword.sprite = this.swordSprites [PlayerPrefs.GetInt ("Sword")];
	}
}
