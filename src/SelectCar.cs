/*
 * Controls for the car selection screen. Start and RefreshView choose which panel (parameters,
 * coming soon or buy) and the Play button are visible. ClickPlay loads the selected level's scene
 * together with MenuInGame. ClickBack returns to SelectLevel, or to MainMenu when no level is
 * selected; in that case Start also retitles the screen GARAGE. Buying a car goes through
 * CarsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCar : MonoBehaviour {

	public Text textTitle;
	
	public GameObject imageBkgParams;
	public GameObject imageBkgComingSoon;
	public GameObject imageBkgBuy;
	public GameObject buttonPlay;
	
	public Button buttonBuyCar;
	public Text priceBuyCar;

	void Start () {

		SetActiveButtonPlay(true);

		// An empty selectedLevelId means the screen was opened as a garage rather than from a
		// level.
		bool noSelectedLevel = string.IsNullOrEmpty(LevelsManager.instance.selectedLevelId);
		if(noSelectedLevel) {
			textTitle.text = "GARAGE";
		}
		
	}

	public void ClickColor () {
		
	}

	public void ClickPlay () {

		var levelInfo = LevelsManager.instance.GetLevelInfo(LevelsManager.instance.selectedLevelId);
		Debug.Log("LevelsManager.instance.selectedLevelId = " + LevelsManager.instance.selectedLevelId);
		Debug.Log("LoadScene = " + levelInfo.sceneName);

		LoadingScreenManager.LoadScenes(levelInfo.sceneName, "MenuInGame", Color.gray);

	}
	
	public void ClickBack () {
		
		bool noSelectedLevel = string.IsNullOrEmpty(LevelsManager.instance.selectedLevelId);
		if(noSelectedLevel) {
			LoadingScreenManager.LoadScene("MainMenu", Color.gray);
		}else {
			LoadingScreenManager.LoadScene("SelectLevel", Color.gray);
		}

	}

	public void ClickReset () {
		
		CarsManager.instance.ResetData();
		
	}

	/// <summary>
	/// Only one of the three panels is shown: coming soon, parameters for an owned car, or the buy
	/// panel for a locked car.
	/// </summary>
	public void RefreshView (bool isComingSoon, bool isOpen, int priceSelectedCar) {

		if (isComingSoon) {
			imageBkgParams.SetActive(false);
			imageBkgComingSoon.SetActive(true);
			imageBkgBuy.SetActive(false);
			
			SetActiveButtonPlay(false);
		} else {
			if (isOpen) {
				imageBkgParams.SetActive(true);
				imageBkgComingSoon.SetActive(false);
				imageBkgBuy.SetActive(false);
				
				SetActiveButtonPlay(true);
			} else {
				imageBkgParams.SetActive(false);
				imageBkgComingSoon.SetActive(false);
				imageBkgBuy.SetActive(true);
				
				RefreshButtonBuyCar(priceSelectedCar);
				
				SetActiveButtonPlay(false);
			}
		}

	}

	public void ClickBuyCar () {

		CarsManager.instance.BuyCar(CarsManager.instance.selectedCarId);
		
	}
	
	public void RefreshButtonBuyCar (int priceSelectedCar) {

		priceBuyCar.text = "" + priceSelectedCar;
		// The price label is re-centred after its text changes, when it carries a
		// CenteredUIElement.
		CenteredUIElement centeredText = priceBuyCar.GetComponent<CenteredUIElement>();
		if (centeredText) {
			centeredText.Refresh();
		}
		
		// The buy button is green and enabled only if the coins cover the price. E.g. 250 coins
		// against a price of 300 gives red and disabled.
		if (OthersManager.instance.info.coins >= priceSelectedCar) {
			buttonBuyCar.image.color = OthersManager.instance.colorGreen;
			buttonBuyCar.enabled = true;
		} else {
			buttonBuyCar.image.color = OthersManager.instance.colorRed;
			buttonBuyCar.enabled = false;
		}
		
	}

	/// <summary>
	/// Play stays hidden whenever no level is selected, whatever value says, because there is no
	/// scene to load.
	/// </summary>
	void SetActiveButtonPlay (bool value) {
		
		bool noSelectedLevel = string.IsNullOrEmpty(LevelsManager.instance.selectedLevelId);
		if(noSelectedLevel) {
			buttonPlay.SetActive(false);
		}else {
			buttonPlay.SetActive(value);
		}
		
	}
	
	

}
