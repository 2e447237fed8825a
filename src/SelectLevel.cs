using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level list screen. It builds one cell per level and hosts the buy and not-enough-coins dialogs.
/// </summary>
public class SelectLevel : MonoBehaviour {
	
	public Transform parent;
	public LevelCell prefabCell;

	public GameObject panelBuyNewLevel;

	List<LevelCell> cells = new List<LevelCell>();

	void Start () {

		HideDialogBuyLevel();
		
		InitCells();

	}
	
	void InitCells () {
		
		var allLevels = LevelsManager.instance.GetAllLevelsInfo();
		
		for (int i = 0; i < allLevels.Length; i++) {
			LevelCell cell = Instantiate(prefabCell, parent);
			cell.SetLevelInfo(allLevels[i]);
			cells.Add(cell);
			
			// If the first level is open, clicking it here selects it and loads SelectCar straight
			// away.
			if (i == 0) {
				cell.isFirstLevel = true;
				cell.OnClickCell();
			}
		}
		
	}

	/// <summary>
	/// Runs every frame, so lock and affordable backgrounds follow coin changes.
	/// </summary>
	void Update () {
		
		foreach (var cell in cells) {
			cell.RefreshView();
		}
		
	}

	public void ShowDialogBuyLevel () {
		
		panelBuyNewLevel.gameObject.SetActive(true);
		var panel = panelBuyNewLevel.GetComponent<PanelBuyNewLevel>();
		panel.Refresh();
		
	}
	
	public void HideDialogBuyLevel () {
		
		panelBuyNewLevel.gameObject.SetActive(false);
		
	}
	
	public void ShowDialogNotCoins () {
		
		var windowController = FindObjectOfType<WindowController>();
		if (windowController) {
			windowController.OpenWindow(false, false, true, false, false,false, false, false, false);
		}
		
	}

	public void OpenLevel (string id) {
		
		LevelInfo levelInfo = LevelsManager.instance.GetLevelInfo(id);
		// The price is deducted without checking the balance; callers are expected to check coins
		// first.
		OthersManager.instance.SetCoins(OthersManager.instance.info.coins - levelInfo.price);
		LevelsManager.instance.OpenLevel(id);
		
	}

}
