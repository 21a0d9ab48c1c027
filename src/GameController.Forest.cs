/*
 * Lays roadside scenery over the segments from startSegmentIndex up to startSegmentIndex +
 * endIndex. It also blends those segments' grass, sky and fog colours toward the palette picked by
 * Game.currentMap and sceneType. The range is split into an entry fifth, a middle three fifths and
 * an exit fifth. Trees close in from far out while colours move toward the palette, stay near the
 * road at full palette colour, then thin out while colours return toward the segments' stored
 * values. Billboard clusters, signboards and lamppost pairs are then laid over the whole range,
 * all through addSprite and the shared Common.rand.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameController{
	/// <summary>
	/// segments must be indexable up to startSegmentIndex + endIndex - 1. The three phase loops
	/// split the range with no overlap or gap: with start 0 and endIndex 12, entry covers 0..2 (i
	/// &lt; 2.4), middle 3..9 (ceil 2.4 to i &lt; 9.6), and exit 10..11.
	/// </summary>
	public void forest(int sceneType, int treeType1, int treeType2, int startSegmentIndex, int endIndex){
		// Each tree draws one of these two types with equal chance, independently of its
		// neighbours.
		int[] treeTypes = {treeType1, treeType2};
		int treeType = treeTypes[Common.rand.Next(2)];
		// Entry phase covers the first fifth of the range.
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex * 0.2; i++) {
			int curNum = Common.rand.Next(10);
			treeType = treeTypes [Common.rand.Next (2)];
			// Size is the texture's base width and height (columns 2 and 3) times a percentage
			// from column 4 plus 0..9. For example, width 200 with column 4 at 50 and curNum 5
			// gives 200 * 0.55 = 110.
			int width = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			int height = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			// The left tree's lateral offset goes from about -7 at the phase start toward -1 at
			// its end, minus a jitter of 0..1.98. With endIndex 50 (phase length 10) and i - start
			// = 5, it is -4 minus jitter. The sprite's segment is also pushed ahead by
			// UtilInst.randomInt(0, 5).
			addSprite(i + UtilInst.randomInt(0, 5), treeType, -7 + 6 * (i - startSegmentIndex) / (endIndex * 0.2f) - Common.rand.Next(100) / 100f * 2, width, height);
			curNum = Common.rand.Next(10);
			treeType = treeTypes [Common.rand.Next (2)];
			width = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			height = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			// Mirror of the left tree: the offset goes from about +7 toward +1, plus jitter.
			addSprite(i + UtilInst.randomInt(0, 5), treeType, 7 - 6 * (i - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100f * 2, width, height);
			SegmentType segment = segments [i];
			float segmentLength = endIndex * 0.2f;
			// Alternates bands of rumbleLength segments between palette entry 1 (dark) and entry
			// 0. For example, with rumbleLength 3, i = 0..2 is dark and 3..5 is light.
			bool dark = Math.Floor (i / rumbleLength) % 2 == 0;
			if (dark) {
				// Each channel moves a fraction t = (i - start) / segmentLength of the way from
				// its current value to the palette value. At t = 0 the colour is unchanged, and t
				// nears 1 at the phase end. For example, r 0.2 toward 0.6 at t 0.5 gives 0.4.
				segment.grassColor.r += (globalColors [Game.currentMap, sceneType, 1].r - segment.grassColor.r) * (i - startSegmentIndex) / segmentLength;
				segment.grassColor.g += (globalColors [Game.currentMap, sceneType, 1].g - segment.grassColor.g) * (i - startSegmentIndex) / segmentLength;
				segment.grassColor.b += (globalColors [Game.currentMap, sceneType, 1].b - segment.grassColor.b) * (i - startSegmentIndex) / segmentLength;
			} else {
				segment.grassColor.r += (globalColors [Game.currentMap, sceneType, 0].r - segment.grassColor.r) * (i - startSegmentIndex) / segmentLength;
				segment.grassColor.g += (globalColors [Game.currentMap, sceneType, 0].g - segment.grassColor.g) * (i - startSegmentIndex) / segmentLength;
				segment.grassColor.b += (globalColors [Game.currentMap, sceneType, 0].b - segment.grassColor.b) * (i - startSegmentIndex) / segmentLength;
			}
			// Sky bottom uses palette entry 2 and sky top entry 3. Fog shares entry 1 with dark
			// grass. Alpha is not touched in this phase.
			segment.skyBottomColor.r += (globalColors [Game.currentMap, sceneType, 2].r - segment.skyBottomColor.r) * (i - startSegmentIndex) / segmentLength;
			segment.skyBottomColor.g += (globalColors [Game.currentMap, sceneType, 2].g - segment.skyBottomColor.g) * (i - startSegmentIndex) / segmentLength;
			segment.skyBottomColor.b += (globalColors [Game.currentMap, sceneType, 2].b - segment.skyBottomColor.b) * (i - startSegmentIndex) / segmentLength;
			segment.skyTopColor.r += (globalColors [Game.currentMap, sceneType, 3].r - segment.skyTopColor.r) * (i - startSegmentIndex) / segmentLength;
			segment.skyTopColor.g += (globalColors [Game.currentMap, sceneType, 3].g - segment.skyTopColor.g) * (i - startSegmentIndex) / segmentLength;
			segment.skyTopColor.b += (globalColors [Game.currentMap, sceneType, 3].b - segment.skyTopColor.b) * (i - startSegmentIndex) / segmentLength;
			segment.fogColor.r += (globalColors [Game.currentMap, sceneType, 1].r - segment.fogColor.r) * (i - startSegmentIndex) / segmentLength;
			segment.fogColor.g += (globalColors [Game.currentMap, sceneType, 1].g - segment.fogColor.g) * (i - startSegmentIndex) / segmentLength;
			segment.fogColor.b += (globalColors [Game.currentMap, sceneType, 1].b - segment.fogColor.b) * (i - startSegmentIndex) / segmentLength;
		}

		// Math.Ceiling starts at the first integer the entry loop did not reach.
		for (int i = (int)Math.Ceiling(startSegmentIndex + endIndex * 0.2); i < startSegmentIndex + endIndex * 0.8; i++) {
			int curNum = Common.rand.Next(10);
			treeType = treeTypes [Common.rand.Next (2)];
			int width = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			int height = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			// Middle trees stay close to the road, at -1.2 down to about -3.18 on the left and
			// +1.2 up to about +3.18 on the right.
			addSprite(i + UtilInst.randomInt(0, 5), treeType, -1.2f - Common.rand.Next(100) / 100f * 2, width, height);
			treeType = treeTypes [Common.rand.Next (2)];
			// The same curNum is reused here, so both trees of a middle segment share one scale
			// percentage even when their types differ.
			width = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			height = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + curNum) / 100.0f));
			addSprite(i + UtilInst.randomInt(0, 5), treeType, 1.2f + Common.rand.Next(100) / 100f * 2, width, height);
			SegmentType segment = segments [i];
			bool dark = Math.Floor (i / rumbleLength) % 2 == 0;
			if (dark) {
				// In the middle phase every channel is set to the palette value outright, with no
				// blending.
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 1].r;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 1].g;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 1].b;
			} else {
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 0].r;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 0].g;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 0].b;
			}
			segment.skyBottomColor.r = globalColors [Game.currentMap, sceneType, 2].r;
			segment.skyBottomColor.g = globalColors [Game.currentMap, sceneType, 2].g;
			segment.skyBottomColor.b = globalColors [Game.currentMap, sceneType, 2].b;
			// Sky alphas are forced to 1 only in this phase. Entry and exit segments keep whatever
			// alpha they had.
			segment.skyBottomColor.a = 1;
			segment.skyTopColor.r = globalColors [Game.currentMap, sceneType, 3].r;
			segment.skyTopColor.g = globalColors [Game.currentMap, sceneType, 3].g;
			segment.skyTopColor.b = globalColors [Game.currentMap, sceneType, 3].b;
			segment.skyTopColor.a = 1;
			segment.fogColor.r = globalColors [Game.currentMap, sceneType, 1].r;
			segment.fogColor.g = globalColors [Game.currentMap, sceneType, 1].g;
			segment.fogColor.b = globalColors [Game.currentMap, sceneType, 1].b;
		}

		// Exit phase covers the last fifth of the range.
		for (int i = (int)Math.Ceiling(startSegmentIndex + endIndex * 0.8f); i < startSegmentIndex + endIndex; i++) {
			SegmentType segment = segments [i];
			float segmentLength = endIndex * 0.2f;
			bool dark = Math.Floor (i / rumbleLength) % 2 == 0;
			if (dark) {
				// With t = (i - start - endIndex * 0.8) / segmentLength, the result is palette +
				// (stored - palette) * t. The first exit segment therefore gets the palette
				// colour, and later ones move back toward their stored colour. For example, start
				// 0, endIndex 50 and i 45 give t 0.5, so palette 0.6 and stored 0.2 give 0.4.
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 1].r + (segment.grassColor.r - globalColors [Game.currentMap, sceneType, 1].r) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 1].g + (segment.grassColor.g - globalColors [Game.currentMap, sceneType, 1].g) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 1].b + (segment.grassColor.b - globalColors [Game.currentMap, sceneType, 1].b) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			} else {
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 0].r + (segment.grassColor.r - globalColors [Game.currentMap, sceneType, 0].r) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 0].g + (segment.grassColor.g - globalColors [Game.currentMap, sceneType, 0].g) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 0].b + (segment.grassColor.b - globalColors [Game.currentMap, sceneType, 0].b) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			}
			segment.skyBottomColor.r = globalColors [Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r - globalColors [Game.currentMap, sceneType, 2].r) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.skyBottomColor.g = globalColors [Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g - globalColors [Game.currentMap, sceneType, 2].g) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.skyBottomColor.b = globalColors [Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b - globalColors [Game.currentMap, sceneType, 2].b) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.skyTopColor.r = globalColors [Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r - globalColors [Game.currentMap, sceneType, 3].r) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.skyTopColor.g = globalColors [Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g - globalColors [Game.currentMap, sceneType, 3].g) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.skyTopColor.b = globalColors [Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b - globalColors [Game.currentMap, sceneType, 3].b) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.fogColor.r = globalColors [Game.currentMap, sceneType, 1].r + (segment.fogColor.r - globalColors [Game.currentMap, sceneType, 1].r) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.fogColor.g = globalColors [Game.currentMap, sceneType, 1].g + (segment.fogColor.g - globalColors [Game.currentMap, sceneType, 1].g) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;
			segment.fogColor.b = globalColors [Game.currentMap, sceneType, 1].b + (segment.fogColor.b - globalColors [Game.currentMap, sceneType, 1].b) * (i - startSegmentIndex - endIndex * 0.8f) / segmentLength;

			// Two in three exit segments get no trees. The colour writes come before this check,
			// so every exit segment is still blended.
			if (Common.rand.Next (3) != 0) {
				continue;
			}

			treeType = treeTypes [Common.rand.Next (2)];
			int curNum = Common.rand.Next (10);
			int width = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + curNum) / 100.0f));
			int height = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + curNum) / 100.0f));
			// Exit trees sit at -1 down to about -2.98 on the left and +1 up to about +2.98 on the
			// right.
			addSprite (i + UtilInst.randomInt (0, 5), treeType, -1 - Common.rand.Next (100) / 100f * 2, width, height);

			curNum = Common.rand.Next (10);
			treeType = treeTypes [Common.rand.Next (2)];
			width = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + curNum) / 100.0f));
			height = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + curNum) / 100.0f));
			addSprite (i + UtilInst.randomInt (0, 5), treeType, 1 + Common.rand.Next (100) / 100f * 2, width, height);
		}

		// One billboard draw per block of 100 segments, starting at the range start.
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex; i += 100) {
			int type = Common.rand.Next(6) + Common.TYPE_BILLBOARD_1;
			// Next(6) adds 0..5 to TYPE_BILLBOARD_1. A cluster starts only when the result does
			// not exceed TYPE_BILLBOARD_4; otherwise the block gets no billboards.
			if (type <= Common.TYPE_BILLBOARD_4) {
				int curNum = Common.rand.Next (10);
				int width = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
				int height = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
				// The side is picked at random, at ±1.1, and the segment gets no index jitter.
				addSprite (i, type, Common.rand.Next (2) != 0 ? -1.1f : 1.1f, width, height);

				// Up to seven follow-up billboards at i + 10, i + 20 … i + 70, each skipped with a
				// 1-in-5 chance. Each draws its type from Next(4) + TYPE_BILLBOARD_1.
				for (int j = 0; j < 7; j++) {
					if (Common.rand.Next (5) == 0) {
						continue;
					}
					type = Common.rand.Next (4) + Common.TYPE_BILLBOARD_1;
					curNum = Common.rand.Next (10);
					width = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
					height = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
					addSprite (i + (j + 1) * 10, type, Common.rand.Next (2) != 0 ? -1.1f : 1.1f, width, height);
				}
			}
		}

		// One signboard draw per 100-segment block. A board is placed only when Next(15) +
		// TYPE_SIGNBOARD_1 does not exceed TYPE_SIGNBOARD_8.
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex; i += 100) {
			int type = Common.rand.Next(15) + Common.TYPE_SIGNBOARD_1;
			if (type <= Common.TYPE_SIGNBOARD_8) {
				// TYPE_SIGNBOARD_3 is never placed; a draw of it becomes TYPE_SIGNBOARD_4.
				type = Common.TYPE_SIGNBOARD_3 == type ? Common.TYPE_SIGNBOARD_4 : type;
				int curNum = Common.rand.Next (10);
				int width = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
				int height = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + curNum) / 100.0f));
				// The offset is the integer 1 or -1, so signboards sit at a fixed distance on a
				// random side.
				addSprite (i, type, Common.rand.Next (2) != 0 ? -1 : 1, width, height);
			}
		}

		// A pair of lampposts, one on each side at ±0.82, every 5 segments across the whole range.
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex; i += 5) {
			int type = Common.TYPE_LAMPPOST_1;
			// Lamppost size has no random part: the width scale is (column 4 + 10) / 100 and the
			// height scale is column 4 / 100. For example, column 4 at 80 gives a width scale of
			// 0.9 and a height scale of 0.8.
			int width = (int)(Common.otherObjectsTextureCoordinates[type, 2] * ((Common.otherObjectsTextureCoordinates[type, 4] + 10) / 100.0f));
			int height = (int)(Common.otherObjectsTextureCoordinates[type, 3] * (Common.otherObjectsTextureCoordinates[type, 4] / 100.0f));
			addSprite(i, type, 0.82f, width, height);
			// Recomputes the same width and height as above, since the type and scale are
			// unchanged.
			width = (int)(Common.otherObjectsTextureCoordinates[type, 2] * ((Common.otherObjectsTextureCoordinates[type, 4] + 10) / 100.0f));
			height = (int)(Common.otherObjectsTextureCoordinates[type, 3] * (Common.otherObjectsTextureCoordinates[type, 4] / 100.0f));
			addSprite(i, type, -0.82f, width, height);
		}
	}
}
