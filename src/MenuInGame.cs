/*
 * Shows the game-over panel and returns its GameOver for filling in.
 */
using UnityEngine;

public class MenuInGame : MonoBehaviour
{
	public GameObject panelGameOver;

	public GameOver ShowGameOver()
	{
		panelGameOver.SetActive(true);
		return panelGameOver.GetComponent<GameOver>();
	}
}
