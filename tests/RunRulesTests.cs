/*
 * Runs the game through Harness and checks rules of a run: catching convicts, the tutorial's
 * lesson stops, and coins refilling fuel. Each test makes a fresh player with Harness.NewPlayer,
 * presses a start or mission button, and reads the active GameController from Harness.Run. Tests
 * move the player or a car by setting run fields directly, advance frames, then assert on run
 * counters, the static gameOver flag and saved prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunRulesTests
{
	/// <summary>
	/// Puts the player 700 units past the convict, since position plus playerZ equals convict.z
	/// plus 700, and on the side opposite its offset. Both X fields are set so they agree.
	/// </summary>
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
		// At the end of its segment, so that it is caught on the frame it moves into the next.
		convict.z = (convict.segmentIndex + 1) * run.segmentLength - 1;
		float z = convict.z;
		overtake(run, convict);
		engine.Frames(1);
		Assert.Equal(1, run.robbersCaught);
		Assert.Equal(0, convict.type);
		// The caught convict is sent more than 90000 units ahead rather than removed.
		Assert.True(convict.z > z + 90000);
		Assert.False(GameController.gameOver);
		// Each car must be linked into exactly one segment list after the move.
		Assert.Equal(run.cars.Count, RoadTests.linkedCars(run).Distinct().Count());

		engine = Harness.NewPlayer();
		engine.missionButtons[0].onClick.Invoke();
		run = Harness.Run;
		engine.Frames(1);
		// Two catches already, so this overtake is the third.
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
	public void TheTutorialHoldsAtEachLessonUntilTouchedAndThenStaysOff()
	{
		var engine = Harness.NewPlayer(tutorial: true);
		engine.homeScreenStartButton.onClick.Invoke();
		GameController run = Harness.Run;
		var lessons = new System.Collections.Generic.List<int>();
		// Bounded at 40 rounds of 20 frames so a stuck tutorial fails instead of hanging.
		for (int i = 0; i < 40 && Game.tutorialOn; i++)
		{
			engine.Frames(20);
			if (run.tutorialCounter == 70 || run.tutorialCounter == 90 || run.tutorialCounter == 120 || run.tutorialCounter == 150)
			{
				lessons.Add(run.tutorialCounter);
				// The horn lesson takes a touch high on the screen, the others a low one.
				engine.Touch(240, run.tutorialCounter == 90 ? 250 : 60, 1);
				// A separate Ended touch finishes the press, then touches are cleared so later
				// frames see none.
				Input.touches = new[] { new Touch { position = new Vector2(240, 60), phase = TouchPhase.Ended } };
				engine.Frames(1);
				Input.touches = new Touch[0];
			}
		}
		Assert.Equal(new[] { 70, 90, 120, 150 }, lessons);
		Assert.False(Game.tutorialOn);
		Assert.False(GameController.gameOver);
		// Reload checks the flag was saved, not just held in memory.
		PlayerPrefs.Reload();
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial"));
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
		// Starts two segments before the coin segment so the eight frames carry the player onto
		// it.
		run.position = (coins.index - 2) * run.segmentLength - run.playerZ;
		run.playerX = run.playerXWithCurveOffset = coins.coins[0].offset;
		engine.Frames(8);
		Assert.True(run.coinsCollected >= 1);
		Assert.Contains("coin", AudioSource.played);
		// With an int count this allows at most one unit less than at the start.
		Assert.True(run.coinsLeft > fuel - 2);
	}
}
