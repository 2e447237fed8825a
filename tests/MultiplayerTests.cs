/*
 * Drives the Multiplayer scene's player panels and checks their numbering, default names, layout,
 * scrolling and the saved roster. Numbers() reads each PanelNewPlayer as its number text followed
 * by its name, such as '1.Player1', in FindObjectsOfType order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The multiplayer roster screen.
public class MultiplayerTests
{
	static string[] Numbers() => Object.FindObjectsOfType<PanelNewPlayer>().Select(p => p.numberText.text + p.GetPlayerName()).ToArray();

	[Fact]
	public void AddingPlayersLaysOutTheListAndScrollsToItsBottom()
	{
		World.Start("scene Multiplayer");
		Assert.Equal(new[] { "1.Player1", "2.Player2" }, Numbers());
		// With only two players the delete button is hidden; the third player brings it back.
		Assert.False(World.Active("deleteButton"));
		// Panels are laid out 120 apart from -100, the reset button sits below them at -330, and
		// the content is 430 tall; a third panel moves the add button down to -450.
		Assert.Equal(new[] { -100f, -220f }, Object.FindObjectsOfType<PanelNewPlayer>().Select(p => ((RectTransform)p.transform).anchoredPosition.y));
		Assert.Equal(-330, World.Get<RectTransform>("ClickReset").anchoredPosition.y);
		Assert.Equal(430, World.Get<RectTransform>("contentScroll").sizeDelta.y);

		World.Run("click ClickAddNewPlayer");
		Assert.Equal(new[] { "1.Player1", "2.Player2", "3.Player3" }, Numbers());
		Assert.True(World.Active("deleteButton"));
		Assert.Equal(-450, World.Get<RectTransform>("ClickAddNewPlayer").anchoredPosition.y);
		// A normalized position of 0 means the list is scrolled to its bottom after adding.
		Assert.Equal(0, World.Get<ScrollRect>("scrollRect").verticalNormalizedPosition);
	}

	[Fact]
	public void DeletingRenumbersThePanelsAndNamesKeepTheirCounter()
	{
		// One panel is deleted out of four and the remaining three are renumbered 1 to 3, keeping
		// the typed name.
		World.Start("scene Multiplayer", "click ClickAddNewPlayer", "click ClickAddNewPlayer", "type nameInputField#4 Ann", "click deleteButton#1");
		Assert.Equal(new[] { "1.Player1", "2.Player2", "3.Ann" }, Numbers());

		World.Run("click ClickAddNewPlayer");
		// The default-name counter doesn't go back after a delete: the fourth panel gets Player5.
		Assert.Equal("4.Player5", Numbers()[3]);
	}

	[Fact]
	public void StartSavesTheRosterWhichReopensUntilReset()
	{
		World.Start("scene Multiplayer", "click ClickAddNewPlayer", "type nameInputField#3 Ann");
		// Start logs each player with its id and name, then moves on to SelectLevel.
		string log = World.Log("click ClickStart");
		Assert.Contains("Player id = 3 name = Ann", log);
		Assert.True(World.Active("SelectLevel"));

		World.Restart("scene Multiplayer");
		Assert.Equal(new[] { "1.Player1", "2.Player2", "3.Ann" }, Numbers());

		// Reset brings back the two default players and saves that, so a restart shows two again.
		World.Run("click ClickReset");
		Assert.Equal(new[] { "1.Player1", "2.Player2" }, Numbers());
		World.Restart("scene Multiplayer");
		Assert.Equal(2, Numbers().Length);

		World.Run("click ClickBack");
		Assert.True(World.Active("MainMenu"));
	}
}
