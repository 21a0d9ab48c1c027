using System.Linq;
using UnityEngine;
using Xunit;

public class RunRulesTests
{
	private static void overtake(GameController run, OtherCars convict)
	{
		run.position = convict.z - run.playerZ + 700;
		run.playerX = run.playerXWithCurveOffset = convict.offset > 0 ? -0.6f : 0.6f;
	}

	[Fact]
	public void ACaughtConvictComesBackInTheEndlessRunAndTheThirdCatchEndsAMission()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		engine.Frames(1);
		GameController run = Harness.Run;
		OtherCars convict = run.cars[0];
		float z = convict.z;
		overtake(run, convict);
		engine.Frames(1);
		Assert.Equal(1, run.robbersCaught);
		Assert.Equal(0, convict.type);
		Assert.True(convict.z > z + 90000);
		Assert.False(GameController.gameOver);

		engine = Harness.NewPlayer();
		engine.missionButtons[0].onClick.Invoke();
		run = Harness.Run;
		engine.Frames(1);
		run.robbersCaught = 2;
		convict = run.cars[0];
		overtake(run, convict);
		engine.Frames(1);
		Assert.Equal(3, run.robbersCaught);
		Assert.Equal(3, convict.type);
		Assert.True(GameController.gameOver);
		Assert.Equal(3, run.gameOverType);
	}

	[Fact]
	public void CollectedCoinsRefillTheFuel()
	{
		var engine = Harness.NewPlayer();
		engine.homeScreenStartButton.onClick.Invoke();
		engine.Frames(1);
		GameController run = Harness.Run;
		int fuel = run.coinsLeft;
		SegmentType coins = run.segments.First(s => s.coins.Count > 0);
		run.position = (coins.index - 2) * run.segmentLength - run.playerZ;
		run.playerX = run.playerXWithCurveOffset = coins.coins[0].offset;
		engine.Frames(8);
		Assert.True(run.coinsCollected >= 1);
		Assert.Contains("coin", AudioSource.played);
		Assert.True(run.coinsLeft > fuel - 2);
	}
}
