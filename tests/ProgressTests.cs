/*
 * Checks the star total and that progress written by Game.Save or setTutorialOff comes back
 * through Game.Load, which reads the file after PlayerPrefs.Reload.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void TotalStarsCountsCollectedAndBoughtStars()
	{
		Harness.NewPlayer();
		Assert.Equal(0, Common.TOTAL_STARS());
		Common.starsCollected[0] = 4;
		Common.starsCollected[3] = 2;
		Common.starsBought = 8;
		// 4 + 2 collected plus 8 bought gives 14.
		Assert.Equal(14, Common.TOTAL_STARS());
	}

	[Fact]
	public void ProgressIsSavedAndReadBackOnTheNextStart()
	{
		Harness.NewPlayer();
		Common.starsCollected[2] = 3;
		Game.bestScore[2] = 1234.5f;
		Common.starsBought = 15;
		Game.car1 = true;
		Game.adsRemoved = 1;
		Game.musicMuted = 1;
		Game.Save();

		// With the statics zeroed and Reload called, Load's values can come only from the file.
		// car2 was never set, so it reads false.
		Common.starsCollected[2] = 0;
		Game.bestScore[2] = 0;
		Common.starsBought = 0;
		Game.car1 = false;
		Game.adsRemoved = 0;
		Game.musicMuted = 0;
		PlayerPrefs.Reload();
		Game.Load();

		Assert.Equal(3, Common.starsCollected[2]);
		Assert.Equal(1234.5f, Game.bestScore[2]);
		Assert.Equal(15, Common.starsBought);
		Assert.True(Game.car1);
		Assert.False(Game.car2);
		Assert.Equal(1, Game.adsRemoved);
		Assert.Equal(1, Game.musicMuted);
	}

	[Fact]
	public void ANewPlayerHasTheTutorialAndAFinishedTutorialStaysOff()
	{
		Harness.NewPlayer();
		// NewPlayer saved empty preferences, so Load turns the tutorial on despite NewPlayer
		// setting it off.
		Game.Load();
		Assert.True(Game.tutorialOn);
		Assert.Equal(0, Game.musicMuted);

		Game.setTutorialOff();
		Game.tutorialOn = true;
		PlayerPrefs.Reload();
		Game.Load();
		Assert.False(Game.tutorialOn);
	}
}
