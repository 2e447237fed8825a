/*
 * Plays rounds through the SelectLevel UI or by loading a level scene directly, then simulates
 * collisions, triggers, pushes and waits to check how the car ejects its ragdoll, how damage,
 * points and fly time are counted, when the round ends, and how breakables, the pinball and the
 * arrow react. BaseScoreManager.instance holds the round's score, and the game-over panel credits
 * its coins to OthersManager.
 */
using UnityEngine;
using Xunit;

// A round: the car ejects the driver, scoring, game over and coins.
public class RoundTests
{
	/// <summary>
	/// Starts Level 1 through the level list and the Play button, then runs the given commands.
	/// </summary>
	static void Play(params string[] commands)
	{
		World.Start("scene SelectLevel", "click LevelCell(Clone)#1", "click ClickPlay");
		World.Run(commands);
	}

	static Rigidbody2D Part(string name) => World.Get<Rigidbody2D>(name);

	[Fact]
	public void ARoundEndsInGameOverAndCreditsItsCoins()
	{
		// The wall hit comes one second after the eject, and game over first shows between 0.9 s
		// and 1.1 s after that hit.
		Play("send Car RunOn", "push Car 10 0", "trigger TriggerCarEject Car", "wait 1", "collide telo3_2 Wall 10", "wait 0.9");
		Assert.False(World.Active("panelGameOver"));
		World.Run("wait 0.2");
		BaseScoreManager score = BaseScoreManager.instance;
		Assert.True(World.Active("panelGameOver"));
		// Fly time counts only the second in the air before the wall hit.
		Assert.InRange(score.GetFlyTime(), 0.95f, 1.05f);
		// A wall hit at speed 10 gives damage 10, and this level's special parameter is labelled
		// POINTS.
		Assert.Equal(("10", "POINTS"), (World.Text("textDamage"), World.Text("textNameUniqueParameter")));
		Assert.Equal(score.GetCoins(), World.Coins);
		Assert.Equal("" + World.Coins, World.Text("textCoins"));
		Assert.Equal("" + score.GetScore(), World.Text("textScore"));
		// This round earns 11 coins, which are credited and shown as they were counted.
		Assert.Equal(11, World.Coins);
	}

	[Fact]
	public void EjectPushesEveryPartByTheCarsSpeedAngleAndEjectPower()
	{
		World.Start();
		CarsManager.instance.DebugChangeParam(CarsManager.instance.GetCarInfo("Car1"), ParamCarType.EjectPower, 1);
		// Loading Columns directly skips the level list; a debug EjectPower of 1 gives an eject
		// power of 6, as the log shows.
		LoadingScreenManager.LoadScenes("Columns", "MenuInGame", Color.gray);
		string log = World.Log("show");
		Assert.Contains("ejectPower = 6", log);
		Assert.Equal(RigidbodyType2D.Kinematic, Part("head").bodyType);
		Assert.False(World.Active("Line"));

		World.Run("send Car RunOn", "push Car 10 0", "trigger TriggerCarEject Car");
		// After a push of 10 the head leaves at 0.84 horizontally, and the legs leave at sin 60
		// degrees times 1.2 vertically.
		Assert.Equal(0.84f, Part("head").velocity.x, 3);
		Assert.Equal(Mathf.Sin(60 * Mathf.Deg2Rad) * 1.2f, Part("legs").velocity.y, 3);
		// The eject turns the parts dynamic, unparents the ragdoll and stops the wheel motor.
		Assert.Equal(RigidbodyType2D.Dynamic, Part("telo3_2").bodyType);
		Assert.Null(World.Get<Ragdoll>("Ragdoll").transform.parent);
		Assert.False(World.Get<WheelJoint2D>("Wheel1").useMotor);
	}

	[Fact]
	public void DamageNeedsSpeedSevenAndFlyTimeStopsWhileAPartTouches()
	{
		// A hit at 6.9 is below the speed of 7 and does no damage.
		Play("trigger TriggerCarEject Car", "collide telo3_2 Wall 6.9", "wait 0.2");
		BaseScoreManager score = BaseScoreManager.instance;
		float flyTime = score.GetFlyTime();
		Assert.Equal(0, score.GetDamage());

		World.Run("collide head Wall 8", "wait 0.2");
		Assert.NotEqual(Color.white, World.Get<SpriteRenderer>("head").color);
		// A second hit at 20 while the head still touches leaves the damage at 8, and fly time
		// doesn't grow while a part touches.
		World.Run("collide head Wall 20");
		Assert.Equal(8, score.GetDamage());
		Assert.Equal(flyTime, score.GetFlyTime());

		// The head is separated twice to match its two collisions; once no part touches, the
		// head's tint returns to white and fly time runs again.
		World.Run("separate telo3_2 Wall", "separate head Wall", "separate head Wall", "move telo3_2 1 1", "wait 1");
		Assert.Equal(Color.white, World.Get<SpriteRenderer>("head").color);
		Assert.True(score.GetFlyTime() > flyTime + 0.9f);
	}

	[Fact]
	public void StillnessOfTwoSecondsEndsTheRoundAndMovementResetsIt()
	{
		World.Start();
		LoadingScreenManager.LoadScenes("Twister", "MenuInGame", Color.gray);
		// Twister ends a round after two still seconds: a move at 1.5 s restarts the count, so 1.5
		// s later the round goes on and 0.6 s more ends it.
		World.Run("wait 0.02", "trigger TriggerCarEject Car", "wait 1.5", "move telo3_2 1 0", "wait 1.5");
		Assert.Same(TwisterScoreManager.instance, BaseScoreManager.instance);
		Assert.False(World.Active("panelGameOver"));
		World.Run("wait 0.6");
		Assert.True(World.Active("panelGameOver"));
	}

	[Fact]
	public void DoubledIncomeDoublesTheCoinsAndTheFormulasTruncate()
	{
		Play();
		// With doubled income, a coefficient of 2, 5 points and 205 damage give 30 coins and a
		// score of 305; the credited 60 is double the 30.
		OthersManager.instance.info.isDoubleCoins = true;
		BaseScoreManager score = BaseScoreManager.instance;
		score.koefForUniqueParameter = 2;
		score.IncPoints(5);
		score.IncDamage(205);
		Assert.Equal((30, 305), (score.GetCoins(), score.GetScore()));

		World.Run("trigger TriggerCarEject Car", "collide head Wall 1", "wait 2.1");
		Assert.Equal(60, World.Coins);
		Assert.Equal("5", World.Text("textPoints"));
	}

	[Fact]
	public void BreakablesNeedTheirSpeedAndScoreOnce()
	{
		// These hits are too slow for GlassBlock at 9 and Wood at 14, and a wall entering Glass
		// doesn't count, so nothing breaks and no points are scored.
		Play("trigger TriggerCarEject Car", "collide head GlassBlock 9", "collide head Wood 14", "trigger Glass Wall");
		Assert.True(World.Active("GlassBlock") && World.Active("Wood") && World.Active("Glass"));
		Assert.Equal(0, BaseScoreManager.instance.GetPoints());

		// Hits at 9.5 and 15, and a ragdoll part entering Glass, break all three, one point each.
		World.Run("collide head GlassBlock 9.5", "collide legs Wood 15", "trigger Glass telo3_2");
		Assert.False(World.Active("GlassBlock") || World.Active("Wood") || World.Active("Glass"));
		Assert.Equal(3, BaseScoreManager.instance.GetPoints());
		Assert.True(World.Get<Rigidbody2D>("WoodFragment#4").velocity.x > 0 && World.Active("GlassFragment"));
		// Glass fragments are gone by 3.9 s, while the wood and block fragments last until
		// sometime before 6 s.
		World.Run("wait 3.9");
		Assert.True(World.Active("WoodFragment") && World.Active("GlassBlockFragment"));
		Assert.False(World.Active("GlassFragment"));
		World.Run("wait 2.1");
		Assert.False(World.Active("WoodFragment") || World.Active("GlassBlockFragment"));
	}

	[Fact]
	public void PinballPulsesAndTheArrowSticksToWhatItHits()
	{
		// The pinball pulses only when a ragdoll part hits it and is back to full size 0.3 s
		// later.
		Play("collide Pinball Wall 10", "wait 0.02");
		Assert.Equal(1, World.Get<Transform>("Pinball").localScale.x);
		World.Run("collide Pinball head 10", "wait 0.04");
		Assert.True(World.Get<Transform>("Pinball").localScale.x < 1);
		World.Run("wait 0.3");
		Assert.Equal(1, World.Get<Transform>("Pinball").localScale.x);

		// The arrow flies at 0.8, then hinges onto the body it hits, moves to the no-collision
		// layer and hides its trail.
		World.Run("send Arrow Activate");
		Assert.Equal(0.8f, Part("Arrow").velocity.x, 3);
		World.Run("collide Arrow head 5");
		HingeJoint2D hinge = World.Get<HingeJoint2D>("Arrow");
		Assert.Equal(Part("head"), hinge.connectedBody);
		Assert.Equal(LayerMask.NameToLayer("IgnoreAllCollisions"), hinge.gameObject.layer);
		Assert.False(World.Active("trail"));
	}
}
