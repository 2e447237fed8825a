/*
 * Button that counts down to the next gift by polling TimerManager once a second from Start. When
 * a gift is available, it shows VIDEO REWARD and enables the button. Otherwise it shows the time
 * left and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerButton : MonoBehaviour
{
	Button btn;
	public Text timerText;
	Animator animator;

	void Start()
	{
		btn = GetComponent<Button>();
		animator = GetComponent<Animator>();
		UpdateEverySecond();
	}

	void UpdateEverySecond()
	{
		if (timerText)
		{
			if (TimerManager.instance.IsAvailableGift())
			{
				timerText.text = "VIDEO REWARD";
				if (btn)
				{
					btn.enabled = true;
				}
			}
			else
			{
				// Example: 3725 seconds give 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
				int secs = (int)TimerManager.instance.GetLeftSecondsForGift();
				int hour = secs / 3600;
				int min = secs / 60 % 60;
				secs = secs % 60;
				timerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
					hour,
					min,
					secs);
				if (btn)
				{
					btn.enabled = false;
				}
			}
		}
		Invoke("UpdateEverySecond", 1f);
	}

	public void GetGift()
	{
		TimerManager.instance.RefreshTimer();
	}

}
