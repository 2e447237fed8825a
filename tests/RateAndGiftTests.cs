/*
 * Checks the star rating shown after game over and the gift countdown on the main menu. Stars()
 * counts the buttons showing the activeStar sprite, and Pointer sends a pointer event with a given
 * id at a horizontal offset from RateLevel's position, so that two pointers can be driven
 * separately.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The star rating on the game-over panel and the gift timer on the main menu.
public class RateAndGiftTests
{
	static int Stars() => Object.FindObjectsOfType<Button>().Count(b => b.image.sprite && b.image.sprite.name == "activeStar");

	static void Pointer(EventTriggerType type, int pointerId, float dx)
	{
		GameObject rate = Host.Find("RateLevel");
		Host.Pointer(rate, type, new PointerEventData { pointerId = pointerId, position = (Vector2)rate.transform.position + new Vector2(dx, 0) });
	}

	[Fact]
	public void TheRatingLightsStarsAndSubmitsThem()
	{
		// Ejecting the driver and waiting 2.1 s is enough to reach the game-over panel.
		World.Start("scene SelectLevel", "click LevelCell(Clone)#1", "click ClickPlay", "trigger TriggerCarEject Car", "wait 2.1");
		// Submitting with no stars chosen logs no analytics event.
		Assert.DoesNotContain("Analytics", World.Log("click SubmitRateLevel"));
		World.Run("click Click 3");
		Assert.Equal(3, Stars());
		// A tap 150 to the right lowers the three clicked stars to 2, and that value is what gets
		// submitted.
		World.Run("tap RateLevel 150");
		Assert.Equal(2, Stars());
		Assert.Contains("Analytics event Level1: version = 1, rate = 2", World.Log("click SubmitRateLevel"));
	}

	[Fact]
	public void StarsFollowThePointerThatIsDown()
	{
		World.Start("scene MenuInGame", "wait 0.02");
		MenuInGame menu = Object.FindObjectOfType<MenuInGame>();
		menu.ShowGameOver();
		// Offsets traced here: 9 gives 0 stars, 10 gives 1, and 900 gives the full 5.
		World.Run("tap RateLevel 9");
		Assert.Equal(0, Stars());
		World.Run("tap RateLevel 10");
		Assert.Equal(1, Stars());
		World.Run("tap RateLevel 900");
		Assert.Equal(5, Stars());

		// While pointer 1 is still down at 150, pointer 2's press, drag and release at 450 leave
		// the stars at pointer 1's 2; pointer 1's release at 250 sets 3, and only then does
		// pointer 2 at 450 set 5.
		Pointer(EventTriggerType.PointerDown, 1, 150);
		Pointer(EventTriggerType.PointerDown, 2, 450);
		Pointer(EventTriggerType.Drag, 2, 450);
		Pointer(EventTriggerType.PointerUp, 2, 450);
		Assert.Equal(2, Stars());
		Pointer(EventTriggerType.PointerUp, 1, 250);
		Assert.Equal(3, Stars());
		Pointer(EventTriggerType.PointerDown, 2, 450);
		Assert.Equal(5, Stars());
	}

	[Fact]
	public void TheGiftCountsDownAcrossARestartAndComesBack()
	{
		// Before the gift is taken the timer shows the reward text; taking it starts an hour-long
		// countdown and disables the button.
		World.Start("wait 1");
		Assert.Equal("VIDEO REWARD", World.Text("timerText"));
		World.Run("click GetGift", "wait 1");
		Assert.Equal("00:59:59", World.Text("timerText"));
		Assert.False(World.Get<Button>("GetGift").enabled);

		// The countdown survives a restart, so its end must be kept in PlayerPrefs.
		World.Restart("wait 1");
		Assert.StartsWith("00:59:5", World.Text("timerText"));

		// A 100000 s interval is 27 h 46 min 40 s, so hours are shown past 24 without wrapping.
		TimerManager.instance.intervalGift = 100000;
		TimerManager.instance.RefreshTimer();
		World.Run("wait 1");
		Assert.StartsWith("27:46:3", World.Text("timerText"));

		TimerManager.instance.intervalGift = 0.3f;
		TimerManager.instance.RefreshTimer();
		// A real 0.4 s sleep passes the 0.3 s interval, after which the reward text and button
		// come back.
		Thread.Sleep(400);
		World.Run("wait 1");
		Assert.Equal("VIDEO REWARD", World.Text("timerText"));
		Assert.True(World.Get<Button>("GetGift").enabled);
	}
}
