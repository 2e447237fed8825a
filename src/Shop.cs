/*
 * Shop screen that grants coins for completed purchases and rewarded videos, unlocks doubled
 * coins, and shows failed purchases in a popup. Start hides the popup, matches the x2 button to
 * the saved flag, and begins a once-a-second poll. The poll shows the rewarded-video button as
 * active only while AdmobManager reports a loaded video.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Shop : MonoBehaviour
{
	public GameObject popupFailedPurchase;
	public Text textFailedPurchase;

	[Header("Button X2 Gold")]
	public Button btnX2Gold;
	public GameObject textX2GoldPrice;
	public GameObject imageX2GoldIconOk;

	[Header("Button Rewarded Video")]
	public GameObject buttonRewardedActive;
	public GameObject buttonRewardedPassive;

	void Start()
	{
		HidePopupErrorPurchase();
		RefreshButtonX2Gold();
		UpdateEverySecond();
	}

	public void ClickBack()
	{
		LoadingScreenManager.LoadScene("MainMenu", Color.gray);
	}

	public void ClickRewardedVideo()
	{
		// The button turns passive before the ad opens. A later one-second poll turns it back on
		// once another video has loaded.
		RefreshButtonRewarded(false);
		AdmobManager.instance.ShowVideoRewarded();
	}

	public void CompleteRewardedVideo()
	{
		OthersManager.instance.IncCoins(300);
	}

	public void CompletePack1()
	{
		OthersManager.instance.IncCoins(5000);
	}

	public void CompletePack2()
	{
		OthersManager.instance.IncCoins(20000);
	}

	public void CompletePack3()
	{
		OthersManager.instance.IncCoins(40000);
	}

	public void CompletePack4()
	{
		OthersManager.instance.IncCoins(100000);
	}

	public void CompleteX2Gold()
	{
		OthersManager.instance.info.isDoubleCoins = true;
		RefreshButtonX2Gold();
	}

	public void FailedPurchase(Product i, PurchaseFailureReason p) 
	{ 
		if (p == PurchaseFailureReason.PurchasingUnavailable) textFailedPurchase.text = "PURCHASING  UNAVAILABLE";
		else if (p == PurchaseFailureReason.ProductUnavailable) textFailedPurchase.text = "PRODUCT  UNAVAILABLE";
		else if (p == PurchaseFailureReason.PaymentDeclined) textFailedPurchase.text = "PAYMENT  DECLINED";
		else textFailedPurchase.text = string.Empty + p;
		popupFailedPurchase.SetActive(true);
	} 

	public void HidePopupErrorPurchase()
	{
		popupFailedPurchase.SetActive(false);
	}

	void RefreshButtonX2Gold()
	{
		// Once doubled coins are owned, the price is hidden, the check icon is shown and the
		// button stops taking clicks.
		bool isActiveButton = OthersManager.instance.info.isDoubleCoins;
		textX2GoldPrice.SetActive(!isActiveButton);
		imageX2GoldIconOk.SetActive(isActiveButton);
		btnX2Gold.interactable = !isActiveButton;
	}
		
	public void RefreshButtonRewarded(bool value)
	{
		buttonRewardedActive.SetActive(value);
		buttonRewardedPassive.SetActive(!value);
	}

	void UpdateEverySecond()
	{
		RefreshButtonRewarded(AdmobManager.instance.IsLoadVideoRewarded());
		// Schedules itself again each time, so the poll repeats every second after Start.
		Invoke("UpdateEverySecond", 1f);
	}
}
