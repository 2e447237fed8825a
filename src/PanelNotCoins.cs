/*
 * Dialog shown when coins run short: it either loads the shop or asks SelectLevel to hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelNotCoins : MonoBehaviour
{
	private SelectLevel selectLevel;

	private void Start ()
	{
		selectLevel = FindObjectOfType<SelectLevel>();
	}

	public void ClickGoToShop()
	{
        LoadingScreenManager.LoadScene("Shop", Color.gray);
    }

	public void ClickClose()
	{
		selectLevel.HideDialogNotCoins();		
	}
}
