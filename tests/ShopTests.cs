/*
 * Drives the Shop scene: the rewarded video, the coin packs, doubled income and the
 * failed-purchase popup. IAPButton.storePays decides whether a simulated purchase is paid, and
 * World.Start sets it to false, so purchases fail unless a test turns it on.
 */
using UnityEngine.Purchasing;
using Xunit;

// The shop: rewarded video, coin packs and doubled income.
public class ShopTests
{
	[Fact]
	public void TheRewardedVideoGivesCoinsAndComesBackWhenTheNextOneLoads()
	{
		// The video button is offered as soon as the shop opens.
		World.Start("scene Shop");
		Assert.True(World.Active("ClickRewardedVideo"));

		// Watching the video gives 300 coins and shows the passive button until the next video
		// loads, which takes about a second.
		World.Run("click ClickRewardedVideo");
		Assert.Equal(300, World.Coins);
		Assert.True(World.Active("buttonRewardedPassive"));
		Assert.False(World.Active("ClickRewardedVideo"));

		World.Run("wait 1");
		Assert.True(World.Active("ClickRewardedVideo"));
		World.Run("click ClickBack");
		Assert.True(World.Active("MainMenu"));
	}

	[Fact]
	public void AnUnpaidPurchaseShowsThePopupAndLeavesCoinsAlone()
	{
		// An unpaid pack shows the declined text and adds no coins, and an unpaid X2 purchase
		// leaves doubled income off.
		World.Start("scene Shop", "click CompletePack1");
		Assert.Equal("PAYMENT  DECLINED", World.Text("textFailedPurchase"));
		Assert.Equal(0, World.Coins);
		World.Run("click HidePopupErrorPurchase", "click CompleteX2Gold");
		Assert.False(OthersManager.instance.info.isDoubleCoins);
		World.Run("click HidePopupErrorPurchase");
		Assert.False(World.Active("popupFailedPurchase"));
	}

	[Fact]
	public void APaidPurchaseCreditsItsPackOrKeepsDoubledIncome()
	{
		World.Start("scene Shop");
		IAPButton.storePays = true;
		// All four packs plus X2 bought with doubled income on total 165000 coins.
		World.Run("click CompletePack1", "click CompletePack2", "click CompletePack3", "click CompletePack4", "click CompleteX2Gold");
		Assert.Equal(165000, World.Coins);
		Assert.False(World.Active("popupFailedPurchase"));

		// Doubled income is saved, so after a restart the X2 button shows as owned and can't be
		// pressed.
		World.Restart("scene Shop");
		Assert.True(OthersManager.instance.info.isDoubleCoins);
		Assert.True(World.Active("imageX2GoldIconOk"));
		Assert.False(World.Active("textX2GoldPrice"));
		Assert.False(World.Get<UnityEngine.UI.Button>("CompleteX2Gold").interactable);
	}

	[Fact]
	public void FailureReasonsHaveTheirOwnTexts()
	{
		World.Start("scene Shop");
		Shop shop = World.Get<Shop>("Shop");
		// Each failure reason has its own popup text; Unknown is shown as 'Unknown'.
		shop.FailedPurchase(new Product(), PurchaseFailureReason.PurchasingUnavailable);
		Assert.Equal("PURCHASING  UNAVAILABLE", World.Text("textFailedPurchase"));
		shop.FailedPurchase(new Product(), PurchaseFailureReason.ProductUnavailable);
		Assert.Equal("PRODUCT  UNAVAILABLE", World.Text("textFailedPurchase"));
		shop.FailedPurchase(new Product(), PurchaseFailureReason.Unknown);
		Assert.Equal("Unknown", World.Text("textFailedPurchase"));
	}
}
