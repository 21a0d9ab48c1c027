/*
 * Builds the scenery for one stretch of road segments. The stretch starts at startSegmentIndex and
 * is endIndex segments long. It makes three passes over consecutive index ranges. The first tenth
 * blends each segment's grass, sky and fog colours toward a palette picked from globalColors by
 * Game.currentMap and sceneType, the stretch up to the 80% mark takes that palette outright, and
 * the last fifth blends back toward the colours the segments already held. Each pass also places
 * randomly sized trees and houses through addSprite, and a final pass adds lamp posts. The layout
 * depends on the shared Common.rand and on the segments and rumbleLength fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public partial class GameController 
{

/// <summary>
/// Covers segments startSegmentIndex to startSegmentIndex + endIndex - 1, so endIndex works as a
/// length, not an absolute index. If endIndex is zero or negative, no loop runs and nothing
/// changes. Palette entries for the scene are read by the third index of globalColors: 0 and 1 for
/// the alternating grass bands, 2 for the lower sky, 3 for the upper sky, and 1 again for fog.
/// treeType1 and treeType2 are the only tree sprites used.
/// </summary>
public void OfficeArea(int sceneType, int treeType1, int treeType2, int startSegmentIndex, int endIndex)
{
		int houseType = Common.TYPE_HOUSE_1;
		// Picked by Common.rand.Next(3) and Next(2) below, so each house type and each of the two
		// tree types is equally likely at every pick.
		int[] houseTypes = new int[]{Common.TYPE_HOUSE_1, Common.TYPE_HOUSE_2, Common.TYPE_HOUSE_3};
		int[] treeTypes = new int[]{treeType1, treeType2};

		// Fade-in range: every index below startSegmentIndex + endIndex * 0.1. With endIndex = 100
		// that is start to start + 9. With endIndex = 23 it is start to start + 2, because 2.3 is
		// not reached by start + 3.
		for (int i=startSegmentIndex; i<startSegmentIndex + endIndex*0.1; ++i)
		{
			int randomNum = Common.rand.Next(10);

		//Business and stuff
			SegmentType segment = segments[i];
			// The ramp length equals the fade-in's span, so the blend weight never reaches 1
			// inside this loop.
			float fadeLength = endIndex*0.1f;
			// Splits the road into bands rumbleLength segments long that alternate between two
			// grass colours. With rumbleLength = 3, segments 0 to 2 give 0, which is even and uses
			// palette entry 1. Segments 3 to 5 give 1 and use entry 0. The band follows the
			// absolute index i, not the position within the stretch.
			bool isEven = (Math.Floor (i / rumbleLength) % 2 == 0);

			//grasscolor
			if (isEven)
			{
				// Each channel moves part of the way from its current value toward the palette
				// value, by the weight (i - startSegmentIndex) / fadeLength. That weight is 0 on the
				// first segment and rises to just under 1 on the last. With endIndex = 100, fadeLength
				// is 10, so the segment at start + 5 moves halfway toward the target. The first
				// segment keeps its old colour.
				segment.grassColor.r += ((globalColors[Game.currentMap, sceneType, 1].r - segment.grassColor.r)*(i - startSegmentIndex))/fadeLength;
				segment.grassColor.g += ((globalColors[Game.currentMap, sceneType, 1].g - segment.grassColor.g)*(i - startSegmentIndex))/fadeLength;
				segment.grassColor.b += ((globalColors[Game.currentMap, sceneType, 1].b - segment.grassColor.b)*(i - startSegmentIndex))/fadeLength;
			}
			else
			{
				// Odd bands blend toward palette entry 0 by the same weight.
				segment.grassColor.r += ((globalColors[Game.currentMap, sceneType, 0].r - segment.grassColor.r)*(i - startSegmentIndex))/fadeLength;
				segment.grassColor.g += ((globalColors[Game.currentMap, sceneType, 0].g - segment.grassColor.g)*(i - startSegmentIndex))/fadeLength;
				segment.grassColor.b += ((globalColors[Game.currentMap, sceneType, 0].b - segment.grassColor.b)*(i - startSegmentIndex))/fadeLength;
			}

			//skybottomcolor
			segment.skyBottomColor.r += ((globalColors[Game.currentMap, sceneType, 2].r - segment.skyBottomColor.r)*(i - startSegmentIndex))/fadeLength;
			// The sky colours do not depend on the band. Here only r, g and b move; alpha stays as
			// the segment had it, while the middle pass sets it to 1.
			segment.skyBottomColor.g += ((globalColors[Game.currentMap, sceneType, 2].g - segment.skyBottomColor.g)*(i - startSegmentIndex))/fadeLength;				
			segment.skyBottomColor.b += ((globalColors[Game.currentMap, sceneType, 2].b - segment.skyBottomColor.b)*(i - startSegmentIndex))/fadeLength;

			//sky top color
			segment.skyTopColor.r += ((globalColors[Game.currentMap, sceneType, 3].r - segment.skyTopColor.r)*(i - startSegmentIndex))/fadeLength;
			segment.skyTopColor.g += ((globalColors[Game.currentMap, sceneType, 3].g - segment.skyTopColor.g)*(i - startSegmentIndex))/fadeLength;				
			segment.skyTopColor.b += ((globalColors[Game.currentMap, sceneType, 3].b - segment.skyTopColor.b)*(i - startSegmentIndex))/fadeLength;

			//fog color
			segment.fogColor.r += ((globalColors[Game.currentMap, sceneType, 1].r - segment.fogColor.r)*(i - startSegmentIndex))/fadeLength;
			// Fog blends toward palette entry 1, the same target as the even grass bands.
			segment.fogColor.g += ((globalColors[Game.currentMap, sceneType, 1].g - segment.fogColor.g)*(i - startSegmentIndex))/fadeLength;				
			segment.fogColor.b += ((globalColors[Game.currentMap, sceneType, 1].b - segment.fogColor.b)*(i - startSegmentIndex))/fadeLength;

		//Business and stuff 2
			randomNum = Common.rand.Next(10);
			// One tree is placed on each side on every segment of the fade-in. Each side picks its
			// own type from the two given.
			int treeType = treeTypes[Common.rand.Next(2)];

			// Sprite size is the texture's column 2 (width) or column 3 (height) times a
			// percentage: column 4 plus a random 0 to 9. For example, if column 2 is 200 and
			// column 4 is 50, then randomNum = 7 gives 200 * 0.57 = 114 after truncation to int.
			// Width and height share randomNum, so the aspect ratio is kept.
			int otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			int otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			// The segment is shifted by UtilInst.randomInt(0, 5), so trees do not line up on the
			// same segments. The offset is -0.9 minus up to 0.99 * 1.5, which is -0.9 to about
			// -2.39. Common.rand.Next(100) / 100f runs from 0 to 0.99.
			addSprite (i + UtilInst.randomInt(0, 5), treeType, -0.9f - (Common.rand.Next(100)/100f) * 1.5f, otherTreeWidth, otherTreeHeight);

			randomNum = Common.rand.Next(10);
			treeType = treeTypes[Common.rand.Next(2)];

			otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			// Mirror of the previous sprite: a fresh type, scale and spread on the positive side,
			// 0.9 to about 2.39.
			addSprite (i + UtilInst.randomInt(0, 5), treeType,  0.9f + (Common.rand.Next(100)/100f) * 1.5f, otherTreeWidth, otherTreeHeight);

			// Adds five extra pairs of outer trees, but only on segments start to start + 8. When
			// the fade-in spans ten or more segments, its later segments get only the inner pair.
			// When it is shorter, such as start to start + 2 for endIndex = 23, every segment gets
			// them.
			if (i <= startSegmentIndex+8)
			{
				// randomNum is redrawn only after every second tree in this block. Each tree
				// therefore shares its scale with a neighbour; this first one reuses the value
				// drawn for the positive inner tree.
				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				// Each row starts at a fixed distance, 3.25, 5.65, 7.05, 9.45 or 13.45, and
				// spreads outward by up to 1.98. For example, -3.25 - 0.5 * 2 gives -4.25. The
				// 5.65 and 7.05 rows overlap.
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -3.25f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  3.25f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,-5.65f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  5.65f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -7.05f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, 7.05f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, -9.45f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  9.45f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, -13.45f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, 13.45f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
			}
		}
	

		// Ceiling makes this range start at the first index the fade-in did not reach, so the two
		// passes neither overlap nor leave a gap. With endIndex = 23 the fade-in ends at start + 2
		// and this pass starts at start + 3. It stops below start + endIndex * 0.8, which is start
		// + 79 for endIndex = 100.
		for (int i=(int)Math.Ceiling(startSegmentIndex + endIndex*0.1f); i < startSegmentIndex + endIndex*0.8f; ++i)
		{
			int randomNum = Common.rand.Next(10);
			randomNum = Common.rand.Next(10);
			// This pass keeps one tree per side on every segment, one row further out than the
			// fade-in's, at 2.85 to about 4.83 on either side.
			int treeType = treeTypes[Common.rand.Next(2)];
			int otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			int otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			addSprite (i + UtilInst.randomInt(0, 5), treeType,  -2.85f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

			randomNum = Common.rand.Next(10);
			treeType = treeTypes[Common.rand.Next(2)];
			otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			addSprite (i + UtilInst.randomInt(0, 5), treeType,  2.85f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

			// Carries the dense fade-in rows into the first segments of this pass. With endIndex =
			// 100 the limit is start + 13, so segments start + 10 to start + 13 get them. Only the
			// 3.25 and 5.65 rows are repeated here.
			if (i <= startSegmentIndex + endIndex*0.1 + 3)
			{
				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -3.25f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  3.25f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -5.65f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  5.65f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
			}

			// Tests the absolute index, so which segments get houses depends on startSegmentIndex,
			// not only on the position within the stretch. About one segment in three qualifies.
			if (i % 3 == 0)
			{
				// On half of the house segments, an extra tree goes on each side, starting at the
				// same 1.1 distance as the houses and spreading out to about 3.08.
				if (Common.rand.Next(2) == 0)
				{
					treeType = treeTypes[Common.rand.Next(2)];
					randomNum = Common.rand.Next(10);
					otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					addSprite (i + UtilInst.randomInt(0, 5), treeType, -1.1f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

					randomNum = Common.rand.Next(10);
					treeType = treeTypes[Common.rand.Next(2)];
					otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					addSprite (i + UtilInst.randomInt(0, 5), treeType,   1.1f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				}

				// The first house's scale reuses whatever randomNum was last drawn in this
				// iteration. Houses sit exactly on segment i at ±1.1, with no segment shift and no
				// spread, unlike the trees.
				houseType = houseTypes[Common.rand.Next(3)];
				int otherHouseWidth = (int)(Common.otherObjectsTextureCoordinates[houseType, 2] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				int otherHouseHeight = (int)(Common.otherObjectsTextureCoordinates[houseType, 3] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				addSprite (i, houseType, -1.1f, otherHouseWidth, otherHouseHeight);

				houseType = houseTypes[Common.rand.Next(3)];
				randomNum = Common.rand.Next(10);
				otherHouseWidth = (int)(Common.otherObjectsTextureCoordinates[houseType, 2] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				otherHouseHeight = (int)(Common.otherObjectsTextureCoordinates[houseType, 3] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				addSprite (i, houseType,  1.1f, otherHouseWidth, otherHouseHeight);
			}
			
			//Business and stuff 2
			// Gets the segment for the given index
			SegmentType segment = segments[i];
			
			// Same banding rule as in the fade-in, with the same example.
			bool isEven = (Math.Floor (i / rumbleLength) % 2 == 0);
			
			//grasscolor
			if (isEven)
			{
				// Past the fade-in the palette colour is assigned outright, with no blending, so
				// these segments lose their previous colours.
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 1].r;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 1].g;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 1].b;
			}
			else
			{
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 0].r;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 0].g;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 0].b;
			}
			
			//skybottomcolor
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r;
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g;
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b;
			// This pass sets sky alpha to 1 for both sky colours. Neither fade pass touches alpha.
			segment.skyBottomColor.a = 1f;
			
			//sky top color
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g;
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b;
			segment.skyTopColor.a = 1f;
			
			//fog color
			segment.fogColor.r = globalColors[Game.currentMap, sceneType, 1].r;
			// As in the fade-in, fog follows palette entry 1.
			segment.fogColor.g = globalColors[Game.currentMap, sceneType, 1].g;
			segment.fogColor.b = globalColors[Game.currentMap, sceneType, 1].b;
		}

		// Fade-out over the last 20% of the stretch. It starts at the first segment past the 80%
		// mark, so it picks up exactly where the middle part stopped.
		for (int i=startSegmentIndex + (int)Math.Ceiling(endIndex*0.8f); i < startSegmentIndex + endIndex; ++i)
		{

			// Fade-out range: from start + ceil(0.8 * endIndex) to the last segment of the
			// stretch. With endIndex = 100 that is start + 80 to start + 99.
			SegmentType segment = segments[i];
			// When 0.8 * endIndex is not whole, the first weight is already above 0. With endIndex
			// = 23 the pass starts at start + 19, giving (19 - 18.4) / 4.6, about 0.13, so that
			// segment already moves a little back toward its old colour.
			float fadeLength = endIndex*0.2f;
			// Same banding rule as the other passes.
			bool isEven = (Math.Floor (i / rumbleLength) % 2 == 0);

			//grasscolor
			if (isEven)
			{
				// This is the mirror of the fade-in. The palette value plus (current - palette)
				// times the weight gives the palette colour at the 80% mark and drifts back toward
				// the existing colour near the end. With endIndex = 100, fadeLength is 20, so the
				// segment at start + 90 sits halfway between the two.
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 1].r + ((segment.grassColor.r - globalColors[Game.currentMap, sceneType, 1].r)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 1].g + ((segment.grassColor.g - globalColors[Game.currentMap, sceneType, 1].g)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 1].b + ((segment.grassColor.b - globalColors[Game.currentMap, sceneType, 1].b)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			}
			else
			{
				// Odd bands fade out from palette entry 0, with the same weight.
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 0].r + ((segment.grassColor.r - globalColors[Game.currentMap, sceneType, 0].r)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 0].g + ((segment.grassColor.g - globalColors[Game.currentMap, sceneType, 0].g)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 0].b + ((segment.grassColor.b - globalColors[Game.currentMap, sceneType, 0].b)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			}
			
			//skybottomcolor
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r + ((segment.skyBottomColor.r - globalColors[Game.currentMap, sceneType, 2].r)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			// Sky bottom and sky top fade from palette entries 2 and 3 in the same way. The weight
			// reaches at most (endIndex * 0.2 - 1) / (endIndex * 0.2), so the last segment never
			// fully returns to its old colour.
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g + ((segment.skyBottomColor.g - globalColors[Game.currentMap, sceneType, 2].g)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;				
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b + ((segment.skyBottomColor.b - globalColors[Game.currentMap, sceneType, 2].b)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			
			//sky top color
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r + ((segment.skyTopColor.r - globalColors[Game.currentMap, sceneType, 3].r)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g + ((segment.skyTopColor.g - globalColors[Game.currentMap, sceneType, 3].g)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;				
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b + ((segment.skyTopColor.b - globalColors[Game.currentMap, sceneType, 3].b)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			
			//fog color
			segment.fogColor.r = globalColors[Game.currentMap, sceneType, 1].r + ((segment.fogColor.r - globalColors[Game.currentMap, sceneType, 1].r)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;
			segment.fogColor.g = globalColors[Game.currentMap, sceneType, 1].g + ((segment.fogColor.g - globalColors[Game.currentMap, sceneType, 1].g)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;				
			segment.fogColor.b = globalColors[Game.currentMap, sceneType, 1].b + ((segment.fogColor.b - globalColors[Game.currentMap, sceneType, 1].b)*(i - startSegmentIndex - endIndex*0.8f))/fadeLength;

			// After the colours, the fade-out places the same inner pair of trees as the middle
			// pass, one per side per segment at 2.85 to about 4.83.
			int randomNum = Common.rand.Next(10);
			int treeType = treeTypes[Common.rand.Next(2)];
			int otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			int otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			addSprite (i + UtilInst.randomInt(0, 5), treeType,  -2.85f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

			randomNum = Common.rand.Next(10);
			treeType = treeTypes[Common.rand.Next(2)];
			otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
			addSprite (i + UtilInst.randomInt(0, 5), treeType,  2.85f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

			// Mirror of the fade-in's dense rows, applied to the last eight segments of the
			// stretch. With endIndex = 100 those are start + 92 to start + 99. When endIndex is
			// below 40, the whole fade-out qualifies.
			if (i >= startSegmentIndex + endIndex-8)
			{
				// Unlike the fade-in block, randomNum is redrawn before the first outer tree, so
				// it does not reuse the inner tree's scale.
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -3.25f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  3.25f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,-5.65f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  5.65f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  -7.05f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, 7.05f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, -9.45f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType,  9.45f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, -13.45f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				randomNum = Common.rand.Next(10);

				treeType = treeTypes[Common.rand.Next(2)];
				otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
				addSprite (i + UtilInst.randomInt(0, 5), treeType, 13.45f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
			}

			// Houses come on every even absolute index here, twice as often as the every-third
			// spacing of the middle pass.
			if (i % 2 == 0)
			{
				// The optional trees beside the houses follow the same 50% rule and the same
				// offsets as in the middle pass.
				if (Common.rand.Next(2) == 0)
				{
					treeType = treeTypes[Common.rand.Next(2)];
					randomNum = Common.rand.Next(10);
					otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					addSprite (i + UtilInst.randomInt(0, 5), treeType, -1.1f - (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);

					randomNum = Common.rand.Next(10);
					treeType = treeTypes[Common.rand.Next(2)];
					otherTreeWidth = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					otherTreeHeight = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4]+randomNum)/100f));
					addSprite (i + UtilInst.randomInt(0, 5), treeType,   1.1f + (Common.rand.Next(100)/100f) * 2f, otherTreeWidth, otherTreeHeight);
				}

				// Here a fresh randomNum is drawn before the first house, so both houses get their
				// own scale.
				randomNum = Common.rand.Next(10);
				houseType = houseTypes[Common.rand.Next(3)];
				int otherHouseWidth = (int)(Common.otherObjectsTextureCoordinates[houseType, 2] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				int otherHouseHeight = (int)(Common.otherObjectsTextureCoordinates[houseType, 3] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				addSprite (i, houseType, -1.1f, otherHouseWidth, otherHouseHeight);

				houseType = houseTypes[Common.rand.Next(3)];
				randomNum = Common.rand.Next(10);
				otherHouseWidth = (int)(Common.otherObjectsTextureCoordinates[houseType, 2] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				otherHouseHeight = (int)(Common.otherObjectsTextureCoordinates[houseType, 3] * ((Common.otherObjectsTextureCoordinates[houseType, 4]+randomNum)/100f));
				addSprite (i, houseType,  1.1f, otherHouseWidth, otherHouseHeight);
			}
		}

		// Lamps go on every fifth segment from startSegmentIndex on, one at each side. With
		// endIndex = 100 that is 20 segments, so 40 lamp sprites. Lamps use no random size, shift
		// or spread.
		for (int i=startSegmentIndex; i<startSegmentIndex + endIndex; i+=5)
		{
		//Street lamps
			int lampType = Common.TYPE_LAMPPOST_2;

			// Lamp width gets a fixed +10 on the percentage. For example, if column 2 is 40 and
			// column 4 is 50, the result is 40 * 0.6 = 24.
			int otherLampWidth = (int)(Common.otherObjectsTextureCoordinates[lampType, 2] * ((Common.otherObjectsTextureCoordinates[lampType, 4]+10)/100f));
			// Height uses the bare column 4 percentage without the +10, so lamps come out
			// relatively wider than their texture. For example, column 3 = 100 gives 100 * 0.5 =
			// 50.
			int otherLampHeight = (int)(Common.otherObjectsTextureCoordinates[lampType, 3] * ((Common.otherObjectsTextureCoordinates[lampType, 4])/100f));
			// Both sizes are scaled by 0.9 as floats after the int truncation, so the example lamp
			// is 21.6 by 45. The lamp sits at a fixed 0.92 offset.
			addSprite (i, lampType, 0.92f,otherLampWidth*0.9f, otherLampHeight*0.9f);

			// The same sizes are computed again for the lamp mirrored at -0.92, so both lamps of a
			// segment are identical.
			otherLampWidth = (int)(Common.otherObjectsTextureCoordinates[lampType, 2] * ((Common.otherObjectsTextureCoordinates[lampType, 4]+10)/100f));
			otherLampHeight = (int)(Common.otherObjectsTextureCoordinates[lampType, 3] * ((Common.otherObjectsTextureCoordinates[lampType, 4])/100f));
			addSprite (i, lampType, -0.92f,otherLampWidth*0.9f, otherLampHeight*0.9f);
		}
	}
}
