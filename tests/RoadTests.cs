/*
 * Builds roads through a mission button, the Start button or a new player's home screen. It then
 * checks what GameController laid on their segments: scenery, coins, banners, blocks and cars. The
 * cars are held both in road.cars and in per-segment linked lists, which linkedCars walks, and
 * frames then check that those lists stay whole as cars move.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RoadTests
{
	/// <summary>
	/// Walks each segment's list from segment.cars, following nextOtherCar while nextCarExist is
	/// set, and checks that each car records that segment's index. Comparing the count with
	/// road.cars reveals a missing car, and Distinct reveals a car listed twice.
	/// </summary>
	internal static List<OtherCars> linkedCars(GameController road)
	{
		var found = new List<OtherCars>();
		foreach (SegmentType segment in road.segments)
		{
			for (OtherCars car = segment.cars; car != null; car = car.nextCarExist ? car.nextOtherCar : null)
			{
				Assert.Equal(segment.index, car.segmentIndex);
				found.Add(car);
			}
		}
		return found;
	}

	[Fact]
	public void AMissionRoadHasSceneryCoinsBannersBlocksAndLinkedCars()
	{
		var engine = Harness.NewPlayer();
		engine.missionButtons[0].onClick.Invoke();
		GameController road = Harness.Run;

		Assert.False(Game.isHomeScreenVisible);
		Assert.Equal(1, Common.currentMode);
		Assert.True(road.segments.Count >= 4000);
		Assert.Equal(road.segments.Count * road.segmentLength, road.trackLength);
		// Over 4000 or more segments this needs more sprites than segments, and more coins than a
		// tenth of them.
		Assert.True(road.segments.Sum(s => s.sprites.Count) > road.segments.Count);
		Assert.True(road.segments.Sum(s => s.coins.Count) > road.segments.Count / 10);
		int banners = road.segments.Count(s => s.banner1Exist) + road.segments.Count(s => s.banner2Exist);
		Assert.Equal(Common.MAX_FLAGS_PER_MAP, banners);
		Assert.All(road.segments.Where(s => s.banner1Exist), s => Assert.Equal(2, s.banner1.type));
		Assert.Equal(4, road.initialBlocksList.Count);
		// Blocks and the first three cars start ahead of the player, at position + playerZ. Those
		// cars, of type 0, are slower than maxSpeed.
		Assert.All(road.initialBlocksList, b => Assert.True(b.z > road.position + road.playerZ));
		Assert.False(road.blocksBroken);

		Assert.Equal(new[] { 0, 0, 0 }, road.cars.Take(3).Select(c => c.type));
		Assert.DoesNotContain(0, road.cars.Skip(3).Select(c => c.type));
		Assert.All(road.cars.Take(3), c => Assert.True(c.z > road.position + road.playerZ && c.speedCar < road.maxSpeed));
		Assert.Equal(road.cars.Count, road.totalCars);
		List<OtherCars> linked = linkedCars(road);
		Assert.Equal(road.cars.Count, linked.Count);
		Assert.Equal(road.cars.Count, linked.Distinct().Count());

		for (int i = 0; i < 6; i++)
		{
			// Refilling the coins before each 100 frames keeps the run going, so 600 frames pass
			// on one GameController.
			road.coinsCollected = 100;
			engine.Frames(100);
		}
		Assert.Same(road, Harness.Run);
		linked = linkedCars(road);
		Assert.Equal(road.cars.Count, linked.Distinct().Count());
		// Cars that passed the end of the track are listed at its start again.
		Assert.All(road.cars, c => Assert.Equal(road.findSegment(c.z).index, c.segmentIndex));
		Assert.True(road.position > 0);
	}

	[Fact]
	public void ARiverFadesItsFogFromTheRoadsColourToTheRiversAndBack()
	{
		// A stretch is a river one time in five, so a road seldom has none; then another is built.
		for (int i = 0; i < 20 && (i == 0 || GameController.numberOfRiverMaps == 0); i++)
		{
			// The i == 0 condition forces one build even if an earlier test left a river count. At
			// most 20 roads are tried.
			Harness.NewPlayer().missionButtons[0].onClick.Invoke();
		}
		GameController road = Harness.Run;
		Assert.True(GameController.numberOfRiverMaps > 0);
		UnityEngine.Color own = GameController.globalColors[Game.currentMap, 0, 1];
		UnityEngine.Color river = GameController.globalColors[Game.currentMap, 1, 1];
		// Red and blue stay between the two colours, with 0.001 slack for rounding; green is not
		// checked.
		for (int n = GameController.startEndOfRiverMap[0]; n < GameController.startEndOfRiverMap[1]; n++)
		{
			UnityEngine.Color fog = road.segments[n].fogColor;
			Assert.InRange(fog.r, System.Math.Min(own.r, river.r) - 0.001f, System.Math.Max(own.r, river.r) + 0.001f);
			Assert.InRange(fog.b, System.Math.Min(own.b, river.b) - 0.001f, System.Math.Max(own.b, river.b) + 0.001f);
		}
	}

	[Fact]
	public void TheHomeScreenRoadIsAStraightWithSceneryAndTraffic()
	{
		Harness.NewPlayer();
		GameController road = Harness.Run;
		Assert.True(Game.isHomeScreenVisible);
		Assert.Equal(300, road.segments.Count);
		Assert.All(road.segments, s => Assert.Equal(0f, s.curve));
		Assert.True(road.segments.Sum(s => s.sprites.Count) > 0);
		Assert.Equal(0, road.segments.Sum(s => s.coins.Count));
		Assert.Empty(road.initialBlocksList);
		Assert.NotEmpty(road.cars);
		Assert.All(road.cars, c => Assert.True(c.type >= 1 && c.offset <= 0.2f));
	}

	[Fact]
	public void AnEndlessRunChasesItsConvictsAndTheHeadStartMovesThemAhead()
	{
		var engine = Harness.NewPlayer();
		// Ten bought stars and car2 let car 11 start with the head start on, and its type 0 cars
		// begin past headStartSegmentCar[11] segments.
		Common.starsBought = 10;
		Game.car2 = true;
		Game.currentCar = 11;
		engine.homeScreenStartButton.onClick.Invoke();
		GameController road = Harness.Run;
		Assert.True(road.headStartOn);
		Assert.Equal(Common.NUMBEROFCONVICTSINENDLESS, road.cars.TakeWhile(c => c.type == 0).Count());
		Assert.All(road.cars.Take(Common.NUMBEROFCONVICTSINENDLESS),
			c => Assert.True(c.z > Common.headStartSegmentCar[11] * road.segmentLength));
	}
}
