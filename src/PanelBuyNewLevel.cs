/*
 * A confirmation dialog for buying a level. Refresh names the level stored in
 * LevelsManager.selectedLevelId. ClickOk hides the dialog and has SelectLevel charge the price and
 * open that level, while ClickCancel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyNewLevel : MonoBehaviour {

	public Text textDescription;
	
	SelectLevel selectLevel;

	void Start () {
		
		selectLevel = FindObjectOfType<SelectLevel>();
		
	}

	public void Refresh () {

		var levelInfo = LevelsManager.instance.GetLevelInfo(LevelsManager.instance.selectedLevelId);
		textDescription.text = "Do you want to buy " + levelInfo.name + "?";
		
	}
	
	public void ClickOk () {
		
		selectLevel.HideDialogBuyLevel();

		if (LevelsManager.instance) {
			selectLevel.OpenLevel(LevelsManager.instance.selectedLevelId);
		}
		
	}
	
	public void ClickCancel () {

		selectLevel.HideDialogBuyLevel();
		
	}
	
}
