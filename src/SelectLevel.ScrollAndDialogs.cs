/*
 * Level-selection screen that builds a horizontal strip of level cells and switches the buy-level
 * and not-enough-coins dialogs on and off. Start rebuilds the strip and hides both dialogs. The
 * strip is laid out by hand: a left border, one cell for each entry in
 * LevelsManager.instance.levels, then a right border, with the scroll content sized to fit. Debug
 * handlers add coins or reset level and coin data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class SelectLevel : MonoBehaviour
{
	public PanelBuyNewLevel panelBuyNewLevel;
	public PanelNotCoins panelNotCoins;
	public ScrollRect scroll;
	public LevelCell prefabLevelCell;
	//border left
	public RectTransform borderScroll1;
	//border right
	public RectTransform borderScroll2;

	void Start()
	{
		RefreshLevelsScroll();
		HideDialogBuyLevel();
		HideDialogNotCoins();
	}

	public void MainMenu()
	{
		LoadingScreenManager.LoadScene("MainMenu", Color.gray);
	}
		
	public void ShowDialogBuyLevel()
	{
		panelBuyNewLevel.gameObject.SetActive(true);
		panelBuyNewLevel.Refresh();
	}

	public void HideDialogBuyLevel()
	{
		panelBuyNewLevel.gameObject.SetActive(false);
	}

	public void ShowDialogNotCoins()
	{
		panelNotCoins.gameObject.SetActive(true);
	}

	public void HideDialogNotCoins()
	{
		panelNotCoins.gameObject.SetActive(false);
	}

	void RefreshLevelsScroll()
	{
		RemoveAllCells();
		float padding = 0;
		// The negative spacing makes neighbours overlap by 70 units. For example, a left border
		// 100 wide at scale 1 puts the first cell at x = 0 + 100 - 70 = 30.
		float space = -70;
		float deltaX = padding;
		float y = borderScroll1.anchoredPosition.y;

		//set position border
		borderScroll1.anchoredPosition = new Vector2(deltaX, y);
		deltaX += borderScroll1.rect.width * borderScroll1.localScale.x + space;

		foreach (LevelInfo level in LevelsManager.instance.levels)
		{
			LevelCell cell = Instantiate(prefabLevelCell, scroll.content);
			cell.SetLevelInfo(level);
			cell.RefreshView();
			cells.Add(cell);
			RectTransform rect = cell.GetComponent<RectTransform>();
			if (rect)
			{
				rect.anchoredPosition = new Vector2(deltaX, y);
				deltaX += rect.rect.width * rect.localScale.x + space;
			}
		}

		//set position border
		borderScroll2.anchoredPosition = new Vector2(deltaX, y);
		deltaX += borderScroll2.rect.width * borderScroll2.localScale.x + space;
		// Subtracting the negative space adds back the 70 units taken by the last step, so the
		// content ends flush with the right border.
		scroll.content.sizeDelta = new Vector2(deltaX - space + padding, scroll.content.sizeDelta.y);
	}

	void RemoveAllCells()
	{
		LevelCell[] allCells = FindObjectsOfType<LevelCell>();
		for (int i = 0; i < allCells.Length; i++)
		{
			// Cells are destroyed right away rather than at the end of the frame, so old cells are
			// gone before the new ones are created.
			DestroyImmediate(allCells[i].gameObject);
		}
	}

	//---section debug
	public void ClickDebugGold(int value)
	{
		OthersManager.instance.IncCoins(value);
	}

	public void ClickDebugReset()
	{
		LevelsManager.instance.ResetData();
		OthersManager.instance.ResetData();
		OthersManager.instance.IncCoins(0);
	}

	public void RefreshCells()
	{
		LevelCell[] allCells = FindObjectsOfType<LevelCell>();
		for (int i = 0; i < allCells.Length; i++)
		{
			allCells[i].RefreshView();
		}
	}
		
}
