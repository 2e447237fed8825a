/*
 * A clickable tile in the level list. SetLevelInfo binds a LevelInfo and fills the icon, the name
 * and both price labels. RefreshView chooses the coming-soon, open, affordable or locked look from
 * that info and the player's coins. OnClickCell either loads the car selection scene or asks
 * SelectLevel for a buy or not-enough-coins dialog. SetLevelInfo must run first, because both
 * other methods read info.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCell : MonoBehaviour {

	LevelInfo info;
	
	public Image imageIcon;
	
	public Image imageBkgLocked;
	public Image imageBkgOpened;
	
	public Text textName;
	public Text textPrice1;
	public Text textPrice2;
	public Text textComingSoon;
	
	public bool isFirstLevel;

	void Start () {
		
	}

	public void OnClickCell () {

		if (info.isOpen) {
			LevelsManager.instance.selectedLevelId = info.id;
			LoadingScreenManager.LoadScene("SelectCar", Color.black);
		} else {
			var selectLevel = FindObjectOfType<SelectLevel>();
			if (selectLevel) {
				// The id is stored before either dialog opens, because the buy panel reads the
				// level from LevelsManager.selectedLevelId.
				LevelsManager.instance.selectedLevelId = info.id;
				
				if (OthersManager.instance.info.coins >= info.price) {
					selectLevel.ShowDialogBuyLevel();
				}else {
					selectLevel.ShowDialogNotCoins();
				}
			}
		}

	}

	public void SetLevelInfo (LevelInfo value) {

		info = value;
		
		imageIcon.sprite = info.icon;

		textName.text = info.name;
		textPrice1.text = "" + info.price;
		textPrice2.text = "" + info.price;
		
	}

	public void RefreshView () {

		if (info.isComingSoon) {

			textComingSoon.gameObject.SetActive(true);
			
			imageBkgOpened.gameObject.SetActive(false);
			imageBkgLocked.gameObject.SetActive(false);
			
			imageIcon.gameObject.SetActive(false);
			
			// Coming-soon cells also lose their button interaction, so OnClickCell cannot fire for
			// them.
			Button myButton = GetComponent<Button>();
			myButton.interactable = false;
			
		} else {
			
			textComingSoon.gameObject.SetActive(false);

			if (info.isOpen) {
				imageBkgOpened.gameObject.SetActive(false);
				imageBkgLocked.gameObject.SetActive(false);
				
				imageIcon.gameObject.SetActive(true);
			} else {
				imageIcon.gameObject.SetActive(false);
				
				// A locked level the player can afford shows the opened background, e.g. 500 coins
				// against a price of 300; otherwise it shows the locked background.
				if (OthersManager.instance.info.coins >= info.price) {
					imageBkgOpened.gameObject.SetActive(true);
					imageBkgLocked.gameObject.SetActive(false);
				} else {
					imageBkgOpened.gameObject.SetActive(false);
					imageBkgLocked.gameObject.SetActive(true);
				}
			}
			
		}
		
	}

}
