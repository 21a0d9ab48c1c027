/*
 * Pins Util's pure math helpers to fixed numbers: wrapping along a track, overlap of widths,
 * fractions, clamping, easing and interpolation, and projecting segment ends onto a 480 by 320
 * screen.
 */
using Xunit;

public class UtilTests
{
	private readonly Util util = new Util();

	[Fact]
	public void IncreaseWrapsBothWaysAlongTheTrack()
	{
		// 950 plus 100 is 1050, wrapped by 1000 to 50; negative sums wrap up, and exactly 1000
		// gives 0.
		Assert.Equal(50f, util.increase(950, 100, 1000));
		Assert.Equal(950f, util.increase(50, -100, 1000));
		Assert.Equal(0f, util.increase(900, 100, 1000));
		Assert.Equal(500f, util.increase(200, 300, 1000));
	}

	[Fact]
	public void OverlapCountsTouchingEdgesAndNotAGap()
	{
		// Widths 1 at percent 1 reach half a unit each side.
		Assert.True(util.overlap(0, 1, 1, 1, 1));
		Assert.False(util.overlap(0, 1, 1.01f, 1, 1));
		Assert.False(util.overlap(0, 1, -1.01f, 1, 1));
		// At percent 0.8 each width reaches 0.4, so a 0.9 gap misses and 0.8 just touches.
		Assert.False(util.overlap(0, 1, 0.9f, 1, 0.8f));
		Assert.True(util.overlap(0, 1, 0.8f, 1, 0.8f));
	}

	[Fact]
	public void PercentRemainingAndLimit()
	{
		// 500 leaves 100 of 400, or 0.25; a whole multiple gives 0.
		Assert.Equal(0.25f, util.percentRemaining(500, 400));
		Assert.Equal(0f, util.percentRemaining(800, 400));
		Assert.Equal(-1f, util.limit(-3, -1, 1));
		Assert.Equal(1f, util.limit(3, -1, 1));
		Assert.Equal(0.5f, util.limit(0.5f, -1, 1));
	}

	[Fact]
	public void EasesStartAndEndOnTheirValuesAndDifferHalfway()
	{
		Assert.Equal(10f, util.easeIn(10, 20, 0));
		// Halfway gives a quarter of the span, 10 plus 10 times 0.25.
		Assert.Equal(12.5f, util.easeIn(10, 20, 0.5f));
		Assert.Equal(20f, util.easeIn(10, 20, 1));
		// Compared to four decimal places.
		Assert.Equal(10f, util.easeInOut(10, 20, 0), 4);
		Assert.Equal(15f, util.easeInOut(10, 20, 0.5f), 4);
		Assert.Equal(20f, util.easeInOut(10, 20, 1), 4);
		Assert.Equal(15f, util.interpolate(10, 20, 0.5f));
	}

	[Fact]
	public void ProjectionPutsTheRoadAheadOnTheCentreLineAndFartherHigherAndNarrower()
	{
		SegmentType segment = new SegmentType();
		segment.p1.world.z = 1000;
		segment.p2.world.z = 2000;
		util.projectP1(ref segment, 0, 1000, 0, 0.8f, 480, 320, 2000);
		util.projectP2(ref segment, 0, 1000, 0, 0.8f, 480, 320, 2000);
		Assert.Equal(240f, segment.p1.screen.x);
		Assert.Equal(240f, segment.p2.screen.x);
		// p1 is 1000 units ahead, so its scale is 0.8 divided by 1000.
		Assert.Equal(0.8f / 1000, segment.p1.screen.scale, 6);
		Assert.True(segment.p1.screen.y > 160 && segment.p2.screen.y > 160);
		Assert.True(segment.p2.screen.y < segment.p1.screen.y);
		Assert.True(segment.p2.screen.w < segment.p1.screen.w);
		// Scale 0.0008 times 2000 times half of 480 gives 384.
		Assert.Equal(0.8f / 1000 * 2000 * 240, segment.p1.screen.w, 3);
	}
}
