/*
 * Tracks a run's flight time, damage and points for a ragdoll, and ends the run once the body
 * stops moving. Awake publishes the static instance and, if a CarRespawn and a CarsManager exist,
 * spawns the selected car at the respawn point. Start finds the tracked body part and the in-game
 * menu. Update then adds up airborne time and watches for stillness. Coins and score weight the
 * same three totals differently.
 */
using UnityEngine;

public class BaseScoreManager : MonoBehaviour
{
	public static BaseScoreManager instance = null;

	protected float durationFly;
	protected float damage;
	protected float angleFlip;
	protected int countDestroyBones;
	protected int receivedCoins;
	protected int points;
	Ragdoll ragdoll;
	Transform target;
	Vector3 prevPosition;
	MenuInGame menuInGame;
	bool isShowGameOver;

	public string nameUniqueParameter = "POINTS";
	public float koefForUniqueParameter = 1;

	public void Awake()
	{
		instance = this;

		CarRespawn carRespawn = FindObjectOfType<CarRespawn>();
		if (carRespawn && CarsManager.instance)
		{
			CarInfo infoCar = CarsManager.instance.GetCarInfo(CarsManager.instance.selectedCarId);
			CarWithLine car = Instantiate(infoCar.prefab, carRespawn.transform);
			car.transform.localPosition = Vector3.zero;
			car.HideLine();
		}
	}

	protected void Start()
	{
		ragdoll = FindObjectOfType<Ragdoll>();
		target = ragdoll.FindTransformOfName("telo3_2");
		menuInGame = FindObjectOfType<MenuInGame>();
		prevPosition = target.position;
	}
		
	void Update()
	{
		if (isShowGameOver) return;

		CalculateFlyTime();

		// While the ragdoll is flying, a move under 0.1 units since the last frame starts a
		// 2-second game-over countdown. IsInvoking stops later still frames from restarting it,
		// and a bigger move or leaving flight cancels it.
		if (ragdoll.IsFly() && Vector2.Distance(prevPosition, target.position) < 0.1f)
		{
			if (!IsInvoking("ShowGameOver"))
			{
				Invoke("ShowGameOver", 2f);
			}
		}
		else CancelInvoke("ShowGameOver");
		prevPosition = target.position;
	}

	void ShowGameOver()
	{
		isShowGameOver = true;
		Debug.Log("ShowGameOver");
		GameOver gameOver = menuInGame.ShowGameOver();
		gameOver.SetParams(points);
	}

	void CalculateFlyTime()
	{
		if (ragdoll && ragdoll.IsFly() && !ragdoll.SomeBodyIsContact())
		{
			durationFly += Time.deltaTime;
		}
	}

	public void IncDamage(float value)
	{
		damage += value;
	}

	public void SetPoints(int value)
	{
		points = value;
	}

	public void IncPoints(int value)
	{
		points += value;
	}

	public int GetPoints()
	{
		return points;
	}

	public float GetDamage()
	{
		return damage;
	}

	public float GetFlyTime()
	{
		return durationFly;
	}

	public int GetCoins()
	{
		// Example: 20 points, a factor of 1, 3 s of flight and 50 damage give 20 + 30 + 5 = 55
		// coins, and GetScore gives 200 + 150 + 50 = 400.
		return (int)((points * koefForUniqueParameter) + durationFly*10f + damage / 10f);
	}

	public int GetScore()
	{
		return (int)((points * koefForUniqueParameter)*10f + durationFly*50f + damage);
	}
		
}
