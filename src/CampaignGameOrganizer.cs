using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the level camera: the sound manager, the enemy health bar and the meteors of the level.
/// </summary>
public class CampaignGameOrganizer : MonoBehaviour
{
	public SoundManager PersistantSoundmanager;
	public GameObject enemyHealthBar;
	public List<MeteorCode> meteorList = new List<MeteorCode> ();
	public List<GameObject> ghostMeteorList = new List<GameObject> ();
}
