/*
 * Dresses endIndex road segments from startSegmentIndex as a water stretch in five bands at fixed
 * fractions of endIndex: 0–20%, 20–33%, 33–66%, 66–79% and 79–100%. Grass, fog and water-texture
 * alpha ramp up over the second band, hold in the third and ramp down in the fourth. The sky
 * blends into the scene colours early and back out at the end. Colours come from
 * globalColors[Game.currentMap, sceneType, slot]: slots 0 and 1 for alternating rumble strips, 1
 * also for fog, 2 for sky bottom and 3 for sky top. Blends start from colours already on the
 * segments, so those must be set first, and bridges, roadside sprites and lampposts all go through
 * addSprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Runtime.Serialization.Formatters.Binary;

public partial class GameController : MonoBehaviour {

    /// <summary>
    /// endIndex acts as a length, since every loop stays below startSegmentIndex + endIndex, so
    /// segments must hold entries up to that index minus one. With endIndex 0 every loop is empty,
    /// nothing changes, and no division by a zero band width takes place. type picks the roadside
    /// sprite row in Common.otherObjectsTextureCoordinates, whose columns 2 and 3 are scaled by the
    /// percentage in column 4.
    /// </summary>
    public void river(int sceneType, int type, int startSegmentIndex, int endIndex) {
		// Band one, the first 20%, places roadside sprites on both sides and blends the sky toward
		// the scene colours; with start 100 and endIndex 100 it covers n 100 to 119.
		for (int n = startSegmentIndex; n < startSegmentIndex + endIndex * 0.2; n++){
			
			int rand = Common.rand.Next (10);
			// Column 4 plus a rand draw acts as a percentage of columns 2 and 3: with column 2 =
			// 200, column 4 = 50 and rand = 5, offsetX = (int)(200 * 0.55) = 110. Both axes share
			// the same rand, so the sprite keeps its proportions.
			int offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
			int offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
            // The segment index gets a random forward shift from UtilInst.randomInt(0, 5), so
            // sprites can land a few segments past n. The lateral position starts at -0.85 and
            // moves further out by Next(100) / 100 * 2; a draw of 50 gives -1.85.
            addSprite(n + UtilInst.randomInt(0, 5), type, -0.85f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
			
			// A fresh rand for the opposite side lets the two sprites differ in size; there a draw
			// of 50 gives 0.85 + 1.0 = 1.85.
			rand = Common.rand.Next (10);
			offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
			offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), type, 0.85f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
			
			SegmentType segment = segments [n];
			
			// Band width used as the blend denominator, 20 when endIndex is 100.
			float segmentCountRandomRange = endIndex * 0.2f;
			bool isColoured = ((Math.Floor (n / rumbleLength) % 2 != 0) ? false : true);
			
			// Each channel moves toward slot 2 by t = (n - start) / band width, applied to the
			// colour already on the segment. t is 0 at the first segment, so nothing changes
			// there, and 19/20 at the last with start 100 and endIndex 100, leaving the sky just
			// short of the scene colour until band two sets it exactly. Alpha is not touched.
			segment.skyBottomColor.r += (globalColors[Game.currentMap, sceneType, 2].r - segment.skyBottomColor.r) * (n - startSegmentIndex) / segmentCountRandomRange;
			segment.skyBottomColor.g += (globalColors[Game.currentMap, sceneType, 2].g - segment.skyBottomColor.g) * (n - startSegmentIndex) / segmentCountRandomRange;
			segment.skyBottomColor.b += (globalColors[Game.currentMap, sceneType, 2].b - segment.skyBottomColor.b) * (n - startSegmentIndex) / segmentCountRandomRange;
						
			// Same blend for the sky top, toward slot 3.
			segment.skyTopColor.r += (globalColors[Game.currentMap, sceneType, 3].r - segment.skyTopColor.r) * (n - startSegmentIndex) / segmentCountRandomRange;
			segment.skyTopColor.g += (globalColors[Game.currentMap, sceneType, 3].g - segment.skyTopColor.g) * (n - startSegmentIndex) / segmentCountRandomRange;
			segment.skyTopColor.b += (globalColors[Game.currentMap, sceneType, 3].b - segment.skyTopColor.b) * (n - startSegmentIndex) / segmentCountRandomRange;
			
		}
		// Band two, 20–33%, ramps grass, fog and water alpha up from 0. Math.Ceiling starts it on
		// the first whole segment at or after the 20% mark; with start 100 and endIndex 100 it
		// covers n 120 to 132.
		for (int n = (int) Math.Ceiling(startSegmentIndex + endIndex * 0.2); n < startSegmentIndex + endIndex * 0.33; n++){
			
			SegmentType segment = segments [n];
			
			// Width of this band, 13% of endIndex, which is also the denominator of every ramp
			// below.
			float segmentCountRandomRange = endIndex * 0.13f;
			// Strips alternate in blocks of rumbleLength segments: with rumbleLength 3, n 120 to
			// 122 give 40 (even, coloured) and n 123 to 125 give 41 (not coloured).
			bool isColoured = ((Math.Floor (n / rumbleLength) % 2 != 0) ? false : true);
			
			// Skips a segment at exactly 20%, where the alpha ramp would be 0.
			if (n > startSegmentIndex + endIndex * 0.2f) {
				// Coloured strips take slot 1 and the others slot 0, while alpha rises linearly:
				// at n 126 it is (126 - 100 - 20) / 13 ≈ 0.46, and at n 132 it is 12/13.
				if (isColoured) {
					segment.grassColor.r = globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g = globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b = globalColors[Game.currentMap, sceneType, 1].b;
					segment.grassColor.a = (n - startSegmentIndex - endIndex * 0.2f) / (0.13f * endIndex);
				} else {
					segment.grassColor.r = globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g = globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b = globalColors[Game.currentMap, sceneType, 0].b;
					segment.grassColor.a = (n - startSegmentIndex - endIndex * 0.2f) / (0.13f * endIndex);
				}
			}
			// The sky is snapped to the scene colours, finishing band one's blend; alpha is not
			// written here.
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r;
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g;
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b;
			
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g;
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b;

			if (n > startSegmentIndex + endIndex * 0.2f) {
				// Here t uses the same 0–1 ramp as the alpha, so the fog blends toward the river
				// colour without passing it.
				segment.fogColor.r += (globalColors[Game.currentMap, sceneType, 1].r - segment.fogColor.r) * (n - startSegmentIndex - endIndex * 0.2f) / segmentCountRandomRange;
				segment.fogColor.g += (globalColors[Game.currentMap, sceneType, 1].g - segment.fogColor.g) * (n - startSegmentIndex - endIndex * 0.2f) / segmentCountRandomRange;
				segment.fogColor.b += (globalColors[Game.currentMap, sceneType, 1].b - segment.fogColor.b) * (n - startSegmentIndex - endIndex * 0.2f) / segmentCountRandomRange;
				if (n > startSegmentIndex + endIndex * 0.2f) {
				segment.fogColor.a = (n - startSegmentIndex - endIndex * 0.2f) / (0.13f * endIndex);
				}
			}
		
			if (n > startSegmentIndex + endIndex * 0.2f) {
				// Water texture alpha follows the same ramp, so water fades in with the grass and
				// fog. The 20% segment itself keeps whatever value it had.
				segment.waterTextureAlpha = (n - startSegmentIndex - endIndex * 0.2f) / (0.13f * endIndex);
			}
			
			// Bridge pairs go on every segment whose index is divisible by 3, at ±0.75. Their size
			// uses column 4 alone with no random term, so all bridges match. offsetY is truncated
			// by the int cast while offsetX keeps its fraction: with columns 2 and 3 = 150 and
			// column 4 = 33, offsetX = 49.5 and offsetY = 49.
			if (n % 3 == 0) {
				
				int bridgeType = Common.TYPE_BRIDGE_1;
				float offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				float offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, 0.75f, offsetX, offsetY);
				
				offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, -0.75f, offsetX, offsetY);
			}
		}
		// Band three, 33–66%, is the full stretch, and every colour is set outright rather than
		// blended. With start 100 and endIndex 100 it covers n 133 to 165.
		for (int n = (int) Math.Ceiling(startSegmentIndex + endIndex * 0.33); n < startSegmentIndex + endIndex * 0.66; n++){
			
			SegmentType segment = segments [n];
			
			bool isColoured = ((Math.Floor (n / rumbleLength) % 2 != 0) ? false : true);
			// Only rgb is written, so grass alpha stays as the segment had it.
			if (isColoured) {
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 1].r;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 1].g;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 1].b;
			} else {
				segment.grassColor.r = globalColors[Game.currentMap, sceneType, 0].r;
				segment.grassColor.g = globalColors[Game.currentMap, sceneType, 0].g;
				segment.grassColor.b = globalColors[Game.currentMap, sceneType, 0].b;
			}
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r;
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g;
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b;
			// This is the only band that writes sky alpha, forcing it to 1.
			segment.skyBottomColor.a = 1.0f;
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g;
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b;
			segment.skyTopColor.a = 1.0f;
			// Fog rgb matches the coloured strip colour in slot 1; fog alpha is not written in
			// this band.
			segment.fogColor.r = globalColors[Game.currentMap, sceneType, 1].r;
			segment.fogColor.g = globalColors[Game.currentMap, sceneType, 1].g;
			segment.fogColor.b = globalColors[Game.currentMap, sceneType, 1].b;

			// Water is fully opaque across the whole middle band.
			segment.waterTextureAlpha = 1.0f;
			
			if (n % 3 == 0) {
				
				int bridgeType = Common.TYPE_BRIDGE_1;
				float offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				float offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, 0.75f, offsetX, offsetY);
				
				offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, -0.75f, offsetX, offsetY);
			}
			
		}
		// Band four, 66–79%, mirrors band two and fades grass, fog and water out. With start 100
		// and endIndex 100 its start is ceil(166) = 166 and it runs to n 178.
		for (int n = (int) Math.Ceiling(startSegmentIndex + endIndex * 0.66f); n < startSegmentIndex + endIndex * 0.79; n++){
			
			SegmentType segment = segments [n];
			
			float segmentCountRandomRange = endIndex * 0.13f;
			bool isColoured = ((Math.Floor (n / rumbleLength) % 2 != 0) ? false : true);
			
			// Grass fades toward a 78% end point rather than 79%: at n 166 alpha is (178 - 166) /
			// 13 = 12/13, at n 177 it is 1/13, and n 178 fails the check and keeps its existing
			// grass colour.
			if (n < startSegmentIndex + endIndex * 0.78) {
				if (isColoured) {
					segment.grassColor.r = globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g = globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b = globalColors[Game.currentMap, sceneType, 1].b;
					segment.grassColor.a = (startSegmentIndex + endIndex * 0.78f - n) / (0.13f * endIndex);
				} else {
					segment.grassColor.r = globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g = globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b = globalColors[Game.currentMap, sceneType, 0].b;
					segment.grassColor.a = (startSegmentIndex + endIndex * 0.78f - n) / (0.13f * endIndex);
				}
			}
			// This is a blend from the river sky colour back toward the segment's own colour, with
			// t = (n - start - 0.8 * endIndex) / range. t is held at 0 up to 80% of the stretch,
			// where the colour equals the river colour.
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r - globalColors[Game.currentMap, sceneType, 2].r) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g - globalColors[Game.currentMap, sceneType, 2].g) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b - globalColors[Game.currentMap, sceneType, 2].b) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r - globalColors[Game.currentMap, sceneType, 3].r) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g - globalColors[Game.currentMap, sceneType, 3].g) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b - globalColors[Game.currentMap, sceneType, 3].b) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			
			if (n < startSegmentIndex + endIndex * 0.79) {
				// Fog rgb moves from slot 1 back toward the segment's own fog colour with t = (n -
				// start - 0.66 * endIndex) / band width: 0 at n 166, so the colour equals slot 1
				// there, and 12/13 at n 178. Meanwhile fog alpha falls from (179 - 166) / 13 = 1
				// to 1/13.
				segment.fogColor.r = globalColors[Game.currentMap, sceneType, 1].r + (segment.fogColor.r - globalColors[Game.currentMap, sceneType, 1].r) * (n - startSegmentIndex - endIndex * 0.66f) / segmentCountRandomRange;
				segment.fogColor.g = globalColors[Game.currentMap, sceneType, 1].g + (segment.fogColor.g - globalColors[Game.currentMap, sceneType, 1].g) * (n - startSegmentIndex - endIndex * 0.66f) / segmentCountRandomRange;
				segment.fogColor.b = globalColors[Game.currentMap, sceneType, 1].b + (segment.fogColor.b - globalColors[Game.currentMap, sceneType, 1].b) * (n - startSegmentIndex - endIndex * 0.66f) / segmentCountRandomRange;
				segment.fogColor.a = (startSegmentIndex + endIndex * 0.79f - n) / (0.13f * endIndex);
			}
			
			if (n < startSegmentIndex + endIndex * 0.79) {
				// Water alpha falls on the same 79% schedule as fog, one step ahead of the grass:
				// 1 at n 166 against 12/13 for grass.
				segment.waterTextureAlpha = (startSegmentIndex + endIndex * 0.79f - n) / (0.13f * endIndex);
			}
			
			// The last bridges are placed in this band; band five places none.
			if (n % 3 == 0) {
				
				int bridgeType = Common.TYPE_BRIDGE_1;
				float offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				float offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, 0.75f, offsetX, offsetY);
				
				offsetX = Common.otherObjectsTextureCoordinates [bridgeType, 2] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f);
				offsetY = (int)(Common.otherObjectsTextureCoordinates [bridgeType, 3] * (Common.otherObjectsTextureCoordinates [bridgeType, 4] / 100f));
				addSprite (n, bridgeType, -0.75f, offsetX, offsetY);
			}
			
		}
		// Band five, 79–100%, returns the sky to the segments' own colours and crowds roadside
		// sprites near its start. With start 100 and endIndex 100 it covers n 179 to 199.
		for (int n = (int) Math.Ceiling(startSegmentIndex + endIndex * 0.79); n < startSegmentIndex + endIndex; n++){
			
			SegmentType segment = segments [n];
			
			// Band width for the sky blend, 21% of endIndex.
			float segmentCountRandomRange = endIndex * 0.21f;
			bool isColoured = ((Math.Floor (n / rumbleLength) % 2 != 0) ? false : true);
			
			// The blend starts at the 80% mark, so n 179 and 180 keep the scene colours (t = 0), n
			// 190 gets t = 10/21 and n 199 gets t = 19/21. t stays below 1 throughout, so the last
			// segment keeps a small share of the scene sky.
			segment.skyBottomColor.r = globalColors[Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r - globalColors[Game.currentMap, sceneType, 2].r) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyBottomColor.g = globalColors[Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g - globalColors[Game.currentMap, sceneType, 2].g) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyBottomColor.b = globalColors[Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b - globalColors[Game.currentMap, sceneType, 2].b) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			
			segment.skyTopColor.r = globalColors[Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r - globalColors[Game.currentMap, sceneType, 3].r) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyTopColor.g = globalColors[Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g - globalColors[Game.currentMap, sceneType, 3].g) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
			segment.skyTopColor.b = globalColors[Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b - globalColors[Game.currentMap, sceneType, 3].b) * Mathf.Max(0f, n - startSegmentIndex - endIndex * 0.8f) / segmentCountRandomRange;
						
			// Two roadside sprites per segment at ±0.85 plus the random spread, built as in band
			// one.
			int rand = Common.rand.Next (10);
			int offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
			int offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
			addSprite(n + UtilInst.randomInt(0, 5), type, -0.85f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
			
			rand = Common.rand.Next (10);
			offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
			offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), type, 0.85f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
			
			// Only the first nine segments of this band, its start through start + 8, get five
			// more sprites per side. Their base distances are 3.25, 5.65, 7.05, 9.45 and 13.45
			// plus the same random spread. When the band has at least nine segments, that adds 90
			// sprites.
			if (n <= (int) Math.Ceiling(startSegmentIndex + endIndex * 0.79) + 8) {
				// Each extra left sprite reuses the rand drawn for the right sprite placed just
				// before it, so the pair share a size; only the right sprites draw a new rand.
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, -3.25f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				rand = Common.rand.Next (10);
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, 3.25f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, -5.65f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				rand = Common.rand.Next (10);
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, 5.65f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, -7.05f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				rand = Common.rand.Next (10);
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, 7.05f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, -9.45f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				rand = Common.rand.Next (10);
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, 9.45f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, -13.45f - Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
				
				rand = Common.rand.Next (10);
				offsetX = (int) (Common.otherObjectsTextureCoordinates [type, 2] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
				offsetY = (int) (Common.otherObjectsTextureCoordinates [type, 3] * ((Common.otherObjectsTextureCoordinates [type, 4] + rand) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), type, 13.45f + Common.rand.Next(100) / 100.0f * 2, offsetX, offsetY);
			}
		}
		// Lampposts run over the whole stretch on every third segment counted from
		// startSegmentIndex, not by n % 3 as the bridges are. They sit at ±0.80, just outside the
		// bridges at ±0.75.
		for(int n = startSegmentIndex; n < startSegmentIndex + endIndex; n+= 3) {
			
			int lampType = Common.TYPE_LAMPPOST_1;
			// Width uses column 4 plus 10 points while height uses column 4 alone, so lamps are
			// drawn wider than their base ratio: with column 4 = 50 the factors are 0.60 and 0.50.
			// There is no random term, so every lamp is the same size.
			int offsetX = (int) (Common.otherObjectsTextureCoordinates[lampType, 2] * ((Common.otherObjectsTextureCoordinates[lampType, 4] + 10) / 100.0f));
			int offsetY = (int) (Common.otherObjectsTextureCoordinates[lampType, 3] * (Common.otherObjectsTextureCoordinates[lampType, 4] / 100.0f));
			addSprite(n, lampType, 0.80f, offsetX, offsetY);
			
			offsetX = (int) (Common.otherObjectsTextureCoordinates[lampType, 2] * ((Common.otherObjectsTextureCoordinates[lampType, 4] + 10) / 100.0f));
			offsetY = (int) (Common.otherObjectsTextureCoordinates[lampType, 3] * (Common.otherObjectsTextureCoordinates[lampType, 4] / 100.0f));
			addSprite(n, lampType, -0.80f, offsetX, offsetY);
		}
	}
}
