using UnityEngine;

public class SpellCreatorCampaign : MonoBehaviour
{
	/// <summary>
	/// Records the level-complete achievement as earned.
	/// </summary>
	public void LevelCompleteAchievement ()
	{
		PlayerPrefs.SetInt ("LevelCompleteAchievement", 1);
	}
}
