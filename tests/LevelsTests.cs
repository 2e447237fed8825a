/*
 * Drives the SelectLevel scene through World's text commands and checks the level cells, the
 * buy-level and not-enough-coins panels, and the coins and open levels that OthersManager and
 * LevelsManager keep. World.Start clears PlayerPrefs, so each test begins without saved data,
 * while World.Restart keeps PlayerPrefs, which is how saving is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level list, buying a level and the not-enough-coins dialog.
public class LevelsTests
{
	/// <summary>
	/// The tests index this result as list order: cells[1] is the Level 2 cell that
	/// 'LevelCell(Clone)#2' clicks.
	/// </summary>
	static LevelCell[] Cells() => Object.FindObjectsOfType<LevelCell>();

	[Fact]
	public void BuyingALevelSpendsItsPriceAndKeepsItOpen()
	{
		// 1000 debug coins are enough for Level 2, whose price works out to 500 from the later
		// check (1000 - 500).
		World.Start("scene SelectLevel", "click ClickDebugGold 1000", "click LevelCell(Clone)#2");
		Assert.Equal("Do you want to buy Level 2?", World.Text("textDescription"));

		// Cancel must close the dialog without spending anything.
		World.Run("click ClickCancel");
		Assert.False(World.Active("panelBuyNewLevel"));
		Assert.Equal(1000, World.Coins);

		World.Run("click LevelCell(Clone)#2", "click ClickOk");
		Assert.False(World.Active("panelBuyNewLevel"));
		Assert.Equal(500, World.Coins);
		Assert.True(Cells()[1].imageIcon.gameObject.activeSelf);

		// Only PlayerPrefs survives a restart, so the 500 coins and the open Level 2 must already
		// have been saved.
		World.Restart("scene SelectLevel");
		Assert.Equal(500, World.Coins);
		Assert.True(LevelsManager.instance.GetLevelInfo("Level2").isOpen);

		// The debug reset clears both the coins and the bought level.
		World.Run("click ClickDebugReset");
		Assert.Equal(0, World.Coins);
		Assert.False(LevelsManager.instance.GetLevelInfo("Level2").isOpen);
		World.Run("click MainMenu");
		Assert.True(World.Active("MainMenu"));
	}

	[Fact]
	public void CellsShowOpenLockedAffordableAndComingSoonLevels()
	{
		World.Start("scene SelectLevel");
		LevelCell[] cells = Cells();
		// Cells sit 230 apart from 130, and the content is 1020 wide for these three cells.
		Assert.Equal(new[] { 130f, 360f, 590f }, cells.Select(c => ((RectTransform)c.transform).anchoredPosition.x));
		Assert.Equal(1020, World.Get<RectTransform>("content").sizeDelta.x);
		Assert.False(World.Active("panelBuyNewLevel") || World.Active("panelNotCoins"));
		Assert.True(cells[0].imageIcon.gameObject.activeSelf);
		Assert.True(cells[1].imageBkgLocked.gameObject.activeSelf);
		Assert.True(cells[2].textComingSoon.gameObject.activeSelf);
		Assert.False(cells[2].GetComponent<Button>().interactable);

		// A locked level shows as affordable only at its full price: 499 keeps the locked
		// background and 500 shows the opened one, with 'show' run after each change so the cells
		// are drawn again.
		OthersManager.instance.SetCoins(499);
		World.Run("show");
		Assert.True(cells[1].imageBkgLocked.gameObject.activeSelf);
		OthersManager.instance.SetCoins(500);
		World.Run("show");
		Assert.True(cells[1].imageBkgOpened.gameObject.activeSelf);
		Assert.False(cells[1].imageBkgLocked.gameObject.activeSelf);
	}

	[Fact]
	public void TooFewCoinsShowTheNotCoinsDialog()
	{
		// With no coins, clicking the locked level opens the not-coins panel instead of the buy
		// dialog.
		World.Start("scene SelectLevel", "click LevelCell(Clone)#2");
		Assert.True(World.Active("panelNotCoins"));
		World.Run("click ClickClose");
		Assert.False(World.Active("panelNotCoins"));

		World.Run("click LevelCell(Clone)#2", "click ClickGoToShop");
		Assert.True(World.Active("Shop"));
	}

	[Fact]
	public void TheOpenCellSelectsItsLevelAndOpensTheCarScreen()
	{
		World.Start("scene SelectLevel", "click LevelCell(Clone)#1");
		Assert.Equal("Level1", LevelsManager.instance.selectedLevelId);
		Assert.True(World.Active("SelectCar"));
	}
}
