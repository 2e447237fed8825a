/*
 * Part of the level selection screen. Update refreshes every listed cell each frame, so lock and
 * affordability looks follow coin changes. OpenLevel charges the level's price and unlocks it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SelectLevel : MonoBehaviour {
	
	List<LevelCell> cells = new List<LevelCell>();

	void Update () {
		
		foreach (var cell in cells) {
			cell.RefreshView();
		}
		
	}

	public void OpenLevel (string id) {
		
		LevelInfo levelInfo = LevelsManager.instance.GetLevelInfo(id);
		// Affordability is checked in LevelCell.OnClickCell before the buy dialog opens; here the
		// price is simply subtracted.
		OthersManager.instance.SetCoins(OthersManager.instance.info.coins - levelInfo.price);
		LevelsManager.instance.OpenLevel(id);
		
	}

}
