/*
 * Lays out one stretch of road segments as a walled scene, in three phases that split the stretch
 * roughly 20/60/20. The first phase blends each segment's grass, sky and fog colours toward the
 * colour set picked by Game.currentMap and sceneType. The middle phase sets those colours
 * outright, and the last phase blends from them back toward the colours the segments held before
 * the call. Each phase also places wall and roadside sprites through addSprite. A final pass adds
 * mirrored lamp posts over the whole stretch. The segments' own colours are both read and
 * overwritten, so whatever set them before this call decides where the fade-out ends.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameController {

	/// <summary>
	/// Here endIndex is a segment count, not an index: the stretch runs from startSegmentIndex up
	/// to but not including startSegmentIndex + endIndex, and segments must be indexable for every
	/// i in it. sceneType picks the colour slots in globalColors, and the three tree types form the
	/// pool for roadside sprites. With endIndex 0 every loop runs zero times and nothing changes.
	/// </summary>
	public void BrickWall (int sceneType, int treeType1, int treeType2, int treeType3, int startSegmentIndex, int endIndex) {
		// The wall type sizes every sprite in the first phase up to the tree-type switch. It is
		// also the sprite placed in pairs at ±1.3 on even segments in all three phases.
		int type = Common.TYPE_WALL_1;
		// Each roadside sprite picks from this pool with rand.Next(3), so each of the three
		// entries is equally likely.
		var treeTypes = new int[]{ treeType1, treeType2, treeType3 };

		// The bound is compared as a double, so with endIndex 100 this covers start..start+19.
		// With endIndex 7 the bound is start+1.4, which covers start and start+1. The middle loop
		// begins at the ceiling of the same bound, so the phases don't overlap.
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex * 0.2; i++) {
			var o = Common.rand.Next (10);
			var segment = segments [i];
			// t is the phase length in segments and serves as the blend denominator. It is never
			// zero here, because the loop only runs when endIndex is positive.
			float t = endIndex * 0.2f;
			// even is true when the band number floor(i / rumbleLength) is even. Even bands blend
			// toward colour slot 1 and odd bands toward slot 0, which gives alternating grass
			// stripes. With rumbleLength 3, i 0..2 use slot 1 and i 3..5 use slot 0.
			var even = (((int)Math.Floor (i / rumbleLength)) % 2 != 0 ? 0 : 1) != 0;
			if (even) {
				// Each segment moves the fraction (i - start)/t of the way from its own colour to
				// the scene colour. With endIndex 100 and t = 20, the first segment keeps its
				// colour, start+10 lands halfway and start+19 reaches 95%; the middle phase then
				// sets the exact target. Alpha is left untouched.
				segment.grassColor.r += (globalColors [Game.currentMap, sceneType, 1].r - segment.grassColor.r) * (i - startSegmentIndex) / t;
				segment.grassColor.g += (globalColors [Game.currentMap, sceneType, 1].g - segment.grassColor.g) * (i - startSegmentIndex) / t;
				segment.grassColor.b += (globalColors [Game.currentMap, sceneType, 1].b - segment.grassColor.b) * (i - startSegmentIndex) / t;
			} else {
				segment.grassColor.r += (globalColors [Game.currentMap, sceneType, 0].r - segment.grassColor.r) * (i - startSegmentIndex) / t;
				segment.grassColor.g += (globalColors [Game.currentMap, sceneType, 0].g - segment.grassColor.g) * (i - startSegmentIndex) / t;
				segment.grassColor.b += (globalColors [Game.currentMap, sceneType, 0].b - segment.grassColor.b) * (i - startSegmentIndex) / t;
			}

			// Sky bottom blends toward slot 2 and sky top toward slot 3, using the same fraction
			// as the grass.
			segment.skyBottomColor.r += (globalColors [Game.currentMap, sceneType, 2].r - segment.skyBottomColor.r) * (i - startSegmentIndex) / t;
			segment.skyBottomColor.g += (globalColors [Game.currentMap, sceneType, 2].g - segment.skyBottomColor.g) * (i - startSegmentIndex) / t;
			segment.skyBottomColor.b += (globalColors [Game.currentMap, sceneType, 2].b - segment.skyBottomColor.b) * (i - startSegmentIndex) / t;

			segment.skyTopColor.r += (globalColors [Game.currentMap, sceneType, 3].r - segment.skyTopColor.r) * (i - startSegmentIndex) / t;
			segment.skyTopColor.g += (globalColors [Game.currentMap, sceneType, 3].g - segment.skyTopColor.g) * (i - startSegmentIndex) / t;
			segment.skyTopColor.b += (globalColors [Game.currentMap, sceneType, 3].b - segment.skyTopColor.b) * (i - startSegmentIndex) / t;

			// Fog blends toward slot 1 on every segment, whatever its band, so it matches the
			// even-band grass colour.
			segment.fogColor.r += (globalColors [Game.currentMap, sceneType, 1].r - segment.fogColor.r) * (i - startSegmentIndex) / t;
			segment.fogColor.g += (globalColors [Game.currentMap, sceneType, 1].g - segment.fogColor.g) * (i - startSegmentIndex) / t;
			segment.fogColor.b += (globalColors [Game.currentMap, sceneType, 1].b - segment.fogColor.b) * (i - startSegmentIndex) / t;


			o = Common.rand.Next (10);
			// tự động thêm tường bên trái
			var treeType = treeTypes [Common.rand.Next (3)];
			// Columns 2 and 3 of the texture table are scaled by the percentage (column 4 +
			// o)/100, with o in 0..9. For example, a column 4 of 90 with o = 7 gives 0.97, so a
			// column-2 value of 200 becomes 194 after the int cast truncates it. The row used is
			// the wall type, not the chosen treeType.
			var textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
			var textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
			// The sprite's segment is pushed forward by a random jitter from randomInt(0, 5). Its
			// offset is -1.85 - r*1.5 with r = Next(100)/100 in 0..0.99, which puts it between
			// -1.85 and about -3.34. The right-hand sprite below mirrors this.
			addSprite (i + UtilInst.randomInt (0, 5), treeType, -1.85f - Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);
			// tự động thêm tường bên phải
			o = Common.rand.Next (10);
			treeType = treeTypes [Common.rand.Next (3)];
			textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
			textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
			addSprite (i + UtilInst.randomInt (0, 5), treeType, 1.85f + Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);

			// Only the first nine segments of the stretch (start through start+8) get five extra
			// pairs, at ±3.25, ±5.65, ±7.05, ±9.45 and ±13.45, each pushed outward by up to 1.98
			// more. In this block, o is redrawn only before each right-hand sprite, so every
			// left-hand sprite reuses the o of the sprite placed just before it.
			if (i <= startSegmentIndex + 8) {
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -3.25f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 3.25f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);

				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -5.65f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 5.65f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);

				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -7.05f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				// From here on, the texture size is read from the row of the chosen type treeType rather
				// than from type.
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 7.05f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);

				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -9.45f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 9.45f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);

				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -13.45f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 13.45f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
			}

			// On even segments a pair of wall-type sprites sits at ±1.3, on segment i exactly with
			// no jitter. That puts them inside the roadside sprites. The left one reuses the last
			// o, and the right one draws a fresh o.
			if (i % 2 == 0) { // đèn
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, -1.3f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, 1.3f, textureIndex, textureLength);
			}
		}


		// The middle phase starts at the first segment past the fade-in, so none is laid out twice.
		for (int i = (int)Math.Ceiling(startSegmentIndex + endIndex * 0.2f); i < startSegmentIndex + endIndex * 0.8f; i++) {
			int o = Common.rand.Next (10);
			var segment = segments [i];
			var even = (((int)Math.Floor (i / rumbleLength)) % 2 != 0 ? 0 : 1) != 0;
			if (even) {
				// Colours are assigned outright here, so every middle segment gets exactly the
				// scene colour for its band, whatever the first phase left.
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
			// Only the two sky colours have their alpha forced to 1; grass and fog keep whatever
			// alpha they already had.
			segment.skyBottomColor.a = 1.0f;

			segment.skyTopColor.r = globalColors [Game.currentMap, sceneType, 3].r;
			segment.skyTopColor.g = globalColors [Game.currentMap, sceneType, 3].g;
			segment.skyTopColor.b = globalColors [Game.currentMap, sceneType, 3].b;
			segment.skyTopColor.a = 1.0f;

			segment.fogColor.r = globalColors [Game.currentMap, sceneType, 1].r;
			segment.fogColor.g = globalColors [Game.currentMap, sceneType, 1].g;
			segment.fogColor.b = globalColors [Game.currentMap, sceneType, 1].b;

			o = Common.rand.Next (10);
			// random
			int to = treeTypes [Common.rand.Next (3)];
			// In this phase the texture size comes from the row of the chosen type, to, so each
			// sprite is sized by its own type.
			var textureIndex = (int)(Common.otherObjectsTextureCoordinates [to, 2] * ((Common.otherObjectsTextureCoordinates [to, 4] + o) / 100f));
			var textureLength = (int)(Common.otherObjectsTextureCoordinates [to, 3] * ((Common.otherObjectsTextureCoordinates [to, 4] + o) / 100f));
			// Same jitter and offset range as the first phase, from -1.85 down to about -3.34 on
			// the left and mirrored on the right.
			addSprite (i + UtilInst.randomInt (0, 5), to, -1.85f - Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);

			o = Common.rand.Next (10);
			to = treeTypes [Common.rand.Next (3)];
			textureIndex = (int)(Common.otherObjectsTextureCoordinates [to, 2] * ((Common.otherObjectsTextureCoordinates [to, 4] + o) / 100f));
			textureLength = (int)(Common.otherObjectsTextureCoordinates [to, 3] * ((Common.otherObjectsTextureCoordinates [to, 4] + o) / 100f));
			addSprite (i + UtilInst.randomInt (0, 5), to, 1.85f + Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);

			if (i % 2 == 0) { // đèn
				// No new o is drawn in this block, so both wall sprites share the o drawn for the
				// right roadside sprite and come out the same size.
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, -1.3f, textureIndex, textureLength);
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, 1.3f, textureIndex, textureLength);
			}
		}




		// Fade-out phase: it starts at the first whole segment at or past 80% of the stretch and
		// runs to the last segment of the stretch.
		for (int i = (int)Math.Ceiling(startSegmentIndex + endIndex * 0.8f); i < startSegmentIndex + endIndex; i++) {
			var segment = segments [i];
			float t = endIndex * 0.2f;
			var even = (((int)Math.Floor (i / rumbleLength)) % 2 != 0 ? 0 : 1) != 0;
			if (even) {
				// This reverses the blend. The factor (i - start - 0.8*endIndex)/t is 0 at the
				// phase start and grows toward 1, so the result begins at the scene colour and
				// heads back to the colour the segment already held. With start 0 and endIndex
				// 100: i = 80 gives the scene colour, i = 90 is halfway, and i = 99 is 95% of the
				// way back.
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 1].r + (segment.grassColor.r - globalColors [Game.currentMap, sceneType, 1].r) * (i - startSegmentIndex - endIndex * 0.8f) / t;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 1].g + (segment.grassColor.g - globalColors [Game.currentMap, sceneType, 1].g) * (i - startSegmentIndex - endIndex * 0.8f) / t;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 1].b + (segment.grassColor.b - globalColors [Game.currentMap, sceneType, 1].b) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			} else {
				segment.grassColor.r = globalColors [Game.currentMap, sceneType, 0].r + (segment.grassColor.r - globalColors [Game.currentMap, sceneType, 0].r) * (i - startSegmentIndex - endIndex * 0.8f) / t;
				segment.grassColor.g = globalColors [Game.currentMap, sceneType, 0].g + (segment.grassColor.g - globalColors [Game.currentMap, sceneType, 0].g) * (i - startSegmentIndex - endIndex * 0.8f) / t;
				segment.grassColor.b = globalColors [Game.currentMap, sceneType, 0].b + (segment.grassColor.b - globalColors [Game.currentMap, sceneType, 0].b) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			}

			// Both sky colours blend back toward the segment's prior values with the same factor;
			// their alpha is not touched in this phase.
			segment.skyBottomColor.r = globalColors [Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r - globalColors [Game.currentMap, sceneType, 2].r) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.skyBottomColor.g = globalColors [Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g - globalColors [Game.currentMap, sceneType, 2].g) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.skyBottomColor.b = globalColors [Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b - globalColors [Game.currentMap, sceneType, 2].b) * (i - startSegmentIndex - endIndex * 0.8f) / t;

			segment.skyTopColor.r = globalColors [Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r - globalColors [Game.currentMap, sceneType, 3].r) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.skyTopColor.g = globalColors [Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g - globalColors [Game.currentMap, sceneType, 3].g) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.skyTopColor.b = globalColors [Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b - globalColors [Game.currentMap, sceneType, 3].b) * (i - startSegmentIndex - endIndex * 0.8f) / t;

			// Fog blends back from slot 1 on every band, the same as in the fade-in.
			segment.fogColor.r = globalColors [Game.currentMap, sceneType, 1].r + (segment.fogColor.r - globalColors [Game.currentMap, sceneType, 1].r) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.fogColor.g = globalColors [Game.currentMap, sceneType, 1].g + (segment.fogColor.g - globalColors [Game.currentMap, sceneType, 1].g) * (i - startSegmentIndex - endIndex * 0.8f) / t;
			segment.fogColor.b = globalColors [Game.currentMap, sceneType, 1].b + (segment.fogColor.b - globalColors [Game.currentMap, sceneType, 1].b) * (i - startSegmentIndex - endIndex * 0.8f) / t;

			// From here, the roadside sprites take their texture size from the chosen tree type
			// treeType.
			int o = Common.rand.Next (10);
			// tự động thêm tường bên trái
			var treeType = treeTypes [Common.rand.Next (3)];
			// Roadside sprites here also draw their size from the chosen type's own row.
			var textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
			var textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
			addSprite (i + UtilInst.randomInt (0, 5), treeType, -1.85f - Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);
			// tự động thêm tường bên phải
			o = Common.rand.Next (10);
			treeType = treeTypes [Common.rand.Next (3)];
			textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
			textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
			addSprite (i + UtilInst.randomInt (0, 5), treeType, 1.85f + Common.rand.Next (100) / 100f * 1.5f, textureIndex, textureLength);

			if (i % 2 == 0) { // đèn
				// Unlike the earlier phases, each wall sprite in this pair draws its own o, so the
				// two sides can differ in size.
				o = Common.rand.Next (10);
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, -1.3f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + o) / 100f));
				addSprite (i, type, 1.3f, textureIndex, textureLength);
			}


			// The two inner extra pairs, at ±3.25 and ±5.65, are added on all but the last seven
			// segments. With start 0 and endIndex 100, segments 80..92 get them and 93..99 do not.
			// This matches the nine-segment band at the start of the stretch.
			if (i <= startSegmentIndex + endIndex - 8) {
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -3.25f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 3.25f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);

				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, -5.65f - Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
				o = Common.rand.Next (10);
				treeType = treeTypes [Common.rand.Next (3)];
				textureIndex = (int)(Common.otherObjectsTextureCoordinates [treeType, 2] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				textureLength = (int)(Common.otherObjectsTextureCoordinates [treeType, 3] * ((Common.otherObjectsTextureCoordinates [treeType, 4] + o) / 100f));
				addSprite (i + UtilInst.randomInt (0, 5), treeType, 5.65f + Common.rand.Next (100) / 100f * 2.0f, textureIndex, textureLength);
			}
		}

		// Add lamp posts
		// ---------------
		for (int i = startSegmentIndex; i < startSegmentIndex + endIndex; i += 6) {
			// Lamp posts span the whole stretch at every sixth segment, starting at start. With
			// endIndex 100 that is segments start, start+6, ..., start+96: seventeen pairs. There
			// is no segment jitter.
			var lampType = Common.TYPE_LAMPPOST_1;
			var lampOffset = 0.82f;
			// No random o is used here. The width is scaled by (column 4 + 10)/100 and the length
			// by column 4/100, so a column 4 of 90 gives factors 1.0 and 0.9. Both sides get
			// identical sizes.
			var textureIndex = (int)(Common.otherObjectsTextureCoordinates [lampType, 2] * ((Common.otherObjectsTextureCoordinates [lampType, 4] + 10) / 100.0f));
			var textureLength = (int)(Common.otherObjectsTextureCoordinates [lampType, 3] * (Common.otherObjectsTextureCoordinates [lampType, 4] / 100.0f));
			addSprite (i, lampType, lampOffset, textureIndex, textureLength);
			textureIndex = (int)(Common.otherObjectsTextureCoordinates [lampType, 2] * ((Common.otherObjectsTextureCoordinates [lampType, 4] + 10) / 100.0f));
			textureLength = (int)(Common.otherObjectsTextureCoordinates [lampType, 3] * (Common.otherObjectsTextureCoordinates [lampType, 4] / 100.0f));
			// The second post mirrors the first, across the road at -0.82.
			addSprite (i, lampType, 0f - lampOffset, textureIndex, textureLength);
		}
	}
}
