/*
 * Plays menu sounds through one AudioSource: MainMenuMusic swaps in the music clip and starts it,
 * while the other four methods use PlayOneShot, which plays over the current sound without
 * changing the clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioClip menuMusic;
	public AudioClip spellBookSound;
	public AudioClip equipBagSound;
	public AudioClip statsSound;
	public AudioClip upgradeWeaponSound;

	public void MainMenuMusic ()
	{
		this.audioSource.clip = this.menuMusic;
		this.audioSource.Play ();
	}

	public void openSpellBook ()
	{
		this.audioSource.PlayOneShot (this.spellBookSound);
	}

	public void openEquipBag ()
	{
		this.audioSource.PlayOneShot (this.equipBagSound);
	}

	public void openStats ()
	{
		this.audioSource.PlayOneShot (this.statsSound);
	}

	public void UpgradeWeapon ()
	{
		this.audioSource.PlayOneShot (this.upgradeWeaponSound);
	}
}
