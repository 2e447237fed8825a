using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	public Text textNameUniqueParameter;
	public Text textPoints;
	public Text textFlyTime;
	public Text textDamage;
	public Text textScore;
	public Text textCoins;

	/// <summary>
	/// Shows the round's results and credits its coins, twice as many with the additional income.
	/// </summary>
	public void SetParams(int points)
	{
		BaseScoreManager scoreManager = BaseScoreManager.instance;

		textNameUniqueParameter.text = scoreManager.nameUniqueParameter;
		textPoints.text = "" + points;
		textFlyTime.text = scoreManager.GetFlyTime().ToString("0.00");
		textDamage.text = "" + (int)scoreManager.GetDamage();
		textScore.text = "" + scoreManager.GetScore();

		int coins = scoreManager.GetCoins();
		if (OthersManager.instance.info.isDoubleCoins)
		{
			coins *= 2;
		}

		textCoins.text = "" + coins;
		OthersManager.instance.IncCoins(coins);
	}
}
