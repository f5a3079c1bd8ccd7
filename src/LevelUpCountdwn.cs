using System.Collections;
using TMPro;
using UnityEngine;

// Token: 0x020000EB RID: 235
public class LevelUpCountdwn : MonoBehaviour
{
	// Token: 0x06000BAC RID: 2988 RVA: 0x0001BBF2 File Offset: 0x00019DF2
	private void OnEnable()
	{
		// Each enable resets the timer and starts a new coroutine.
		this.closeTime = 15;
		base.StartCoroutine("SellCountdown");
	}

	// Token: 0x06000BAD RID: 2989 RVA: 0x0001BC05 File Offset: 0x00019E05
	private void OnDisable()
	{
		base.StopCoroutine("SellCountdown");
	}

	// Token: 0x06000BAE RID: 2990 RVA: 0x0001BC07 File Offset: 0x00019E07
	private IEnumerator SellCountdown()
	{
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			this.closeTime--;
			this.countdown.text = "This will close in " + this.closeTime.ToString() + " seconds";
			// On reaching zero the window hides itself, the timer resets to 15, and the main menu
			// is told the window has closed.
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
