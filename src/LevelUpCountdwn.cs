/*
 * Closes a level-up window by itself after a countdown: while enabled it ticks once a second, and
 * at zero it hides itself and lvUpBtn and tells MainMenu the window is closed.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelUpCountdwn : MonoBehaviour
{
	private void OnEnable()
	{
		// Each enable resets the timer and starts a new coroutine.
		this.closeTime = 15;
		base.StartCoroutine("CloseCountdown");
	}

	private void OnDisable()
	{
		base.StopCoroutine("CloseCountdown");
	}

	private IEnumerator CloseCountdown()
	{
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			// The text is set after the decrement, so the first value shown is 14.
			this.closeTime--;
			this.countdown.text = "This will close in " + this.closeTime.ToString() + " seconds";
			if (this.closeTime <= 0)
			{
				base.gameObject.SetActive(false);
				this.lvUpBtn.SetActive(false);
				this.closeTime = 15;
				Camera.main.GetComponent<MainMenu>().windowOpen = false;
				Camera.main.GetComponent<MainMenu>().checkIfEggAlive();
			}
		}
	}

	public TextMeshProUGUI countdown;

	public GameObject lvUpBtn;

	public int closeTime;
}
