/*
 * Decorates a stretch of road segments as a residential area. It recolours each segment's grass,
 * sky and fog toward the current map's palette for sceneType, and places trees, houses and street
 * lamps beside the road through addSprite. ResidentalArea makes three passes over endIndex
 * segments from startSegmentIndex. The first tenth fades the colours toward the palette, the next
 * seven tenths set them outright and add houses, and the last fifth blends from the palette back
 * toward the colours the segments already held. A last loop puts a lamp on each side of every
 * fifth segment. Every random choice comes from Common.rand or UtilInst.randomInt, so the layout
 * differs on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class GameController {
    /// <summary>
    /// endIndex is a length, not an index: every pass runs from startSegmentIndex up to
    /// startSegmentIndex + endIndex, so segments is read at each index in that range. With start
    /// 100 and endIndex 50 the fade-in covers 100 to 104, the middle 105 to 139, the ending 140 to
    /// 149, and lamps go on 100, 105, ..., 145. The three tree types are picked with equal chance,
    /// so passing one type twice doubles its share. With endIndex 0 every loop is empty and nothing
    /// changes.
    /// </summary>
    public void ResidentalArea(int sceneType, int treeType1, int treeType2, int treeType3, int startSegmentIndex, int endIndex) {
        int rn;
        int[] treeTypes = { treeType1, treeType2, treeType3 };
        // houseTypes starts as TYPE_HOUSE_5 but is reassigned before every use. secondHouseType is
        // only set in the middle pass.
        int houseTypes = Common.TYPE_HOUSE_5, secondHouseType;

        // TYPE_HOUSE_4 is listed twice, so a uniform pick with rand.Next(3) gives house 4 two
        // times in three and house 5 one time in three.
        int[] houseColors = new int[3] { Common.TYPE_HOUSE_4, Common.TYPE_HOUSE_5, Common.TYPE_HOUSE_4 };

        // add beginning grass color change
        for (int n = startSegmentIndex; n < startSegmentIndex + (endIndex * 0.1); n++) {

            rn = Common.rand.Next(10);

            // This is the fade-in length in segments. The step n - startSegmentIndex runs from 0
            // up to just below it, so the blend factor climbs from 0 toward 1. With endIndex 50 it
            // is 5 and the factors are 0, 0.2, 0.4, 0.6 and 0.8. The last fade-in segment
            // therefore keeps a fifth of its old colour, and the middle pass then sets the full
            // palette colour.
            float intervalFraction = (endIndex * 0.1f);

            // Colours are changed through s. Each blend reads the segment's current value, so the
            // fade starts from whatever colours the segment held before this call.
            SegmentType s = segments[n];

            // only alter grass color every rumble length, else there is a tearing effect
            if (Math.Floor(n / rumbleLength) % 2 == 0) {
                // Palette slots for the scene: 0 and 1 are the two alternating grass shades, 2 the
                // lower sky and 3 the upper sky, and slot 1 is used again for fog. Stripes are
                // rumbleLength segments long. Even stripes take slot 1 and odd ones slot 0, and
                // the middle and ending passes use the same rule, so the stripes stay in step
                // across all three passes.
                s.grassColor.r += (GameController.globalColors[Game.currentMap, sceneType, 1].r - s.grassColor.r) * (n - startSegmentIndex) / intervalFraction;
                s.grassColor.g += (GameController.globalColors[Game.currentMap, sceneType, 1].g - s.grassColor.g) * (n - startSegmentIndex) / intervalFraction;
                s.grassColor.b += (GameController.globalColors[Game.currentMap, sceneType, 1].b - s.grassColor.b) * (n - startSegmentIndex) / intervalFraction;
            } else {
                s.grassColor.r += (GameController.globalColors[Game.currentMap, sceneType, 0].r - s.grassColor.r) * (n - startSegmentIndex) / intervalFraction;
                s.grassColor.g += (GameController.globalColors[Game.currentMap, sceneType, 0].g - s.grassColor.g) * (n - startSegmentIndex) / intervalFraction;
                s.grassColor.b += (GameController.globalColors[Game.currentMap, sceneType, 0].b - s.grassColor.b) * (n - startSegmentIndex) / intervalFraction;
            }

            // Sky colours blend with the same factor as the grass, but they do not alternate by
            // stripe.
            s.skyBottomColor.r += (GameController.globalColors[Game.currentMap, sceneType, 2].r - s.skyBottomColor.r) * (n - startSegmentIndex) / intervalFraction;
            s.skyBottomColor.g += (GameController.globalColors[Game.currentMap, sceneType, 2].g - s.skyBottomColor.g) * (n - startSegmentIndex) / intervalFraction;
            s.skyBottomColor.b += (GameController.globalColors[Game.currentMap, sceneType, 2].b - s.skyBottomColor.b) * (n - startSegmentIndex) / intervalFraction;

            s.skyTopColor.r += (GameController.globalColors[Game.currentMap, sceneType, 3].r - s.skyTopColor.r) * (n - startSegmentIndex) / intervalFraction;
            s.skyTopColor.g += (GameController.globalColors[Game.currentMap, sceneType, 3].g - s.skyTopColor.g) * (n - startSegmentIndex) / intervalFraction;
            s.skyTopColor.b += (GameController.globalColors[Game.currentMap, sceneType, 3].b - s.skyTopColor.b) * (n - startSegmentIndex) / intervalFraction;

            // Fog fades toward slot 1, the same colour as the even grass stripes.
            s.fogColor.r += (GameController.globalColors[Game.currentMap, sceneType, 1].r - s.fogColor.r) * (n - startSegmentIndex) / intervalFraction;
            s.fogColor.g += (GameController.globalColors[Game.currentMap, sceneType, 1].g - s.fogColor.g) * (n - startSegmentIndex) / intervalFraction;
            s.fogColor.b += (GameController.globalColors[Game.currentMap, sceneType, 1].b - s.fogColor.b) * (n - startSegmentIndex) / intervalFraction;

            // For each tree, rn (0 to 9) varies the size, and one of the three tree types is
            // picked with equal chance.
            rn = Common.rand.Next(10);
            int treeType = treeTypes[Common.rand.Next(3)];
            // Sprite size: columns 2 and 3 of the texture table are scaled by column 4 plus rn,
            // read as a percent, and the cast truncates. For example, values 200, 300 and 50 with
            // rn 5 give x = (int)(200 * 0.55) = 110 and y = (int)(300 * 0.55) = 165.
            int x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            int y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            // LEFT SIDE OF ROAD TREES
            addSprite(n + UtilInst.randomInt(0, 5), treeType, -0.9f - (Common.rand.Next(100) / 100.0f * 1.5f), x, y);

            // The right-hand tree mirrors the left one above. It sits at 0.9 plus up to 1.485,
            // because rand.Next(100) / 100 lies between 0 and 0.99 and is scaled by 1.5. The left
            // one sits at -0.9 minus the same amount, so a draw of 50 puts it at -1.65. Both are
            // moved forward along the road by UtilInst.randomInt(0, 5) segments.
            rn = Common.rand.Next(10);
            treeType = treeTypes[Common.rand.Next(3)];
            x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            // RIGHT SIDE OF ROAD TREES
            addSprite(n + UtilInst.randomInt(0, 5), treeType, 0.9f + Common.rand.Next(100) / 100.0f * 1.5f, x, y);

            // The outer rows go only on segments up to startSegmentIndex + 8 that are also inside
            // the fade-in, so at most nine segments get them. With endIndex 50 the fade-in ends
            // after five segments, so only five get them. Each of the five rows adds a tree per
            // side at base offsets ±3.25, ±5.65, ±7.05, ±9.45 and ±13.45, pushed outward by up to
            // 1.98.
            if (n <= startSegmentIndex + 8) {
                // In this block each new rn is shared by the tree that draws it and the next tree,
                // for example the second and third. The first tree reuses the value drawn for the
                // right-hand roadside tree, so paired trees get the same size jitter.
                int firstTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 2] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 3] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                // These trees also get the forward jitter of up to UtilInst.randomInt(0, 5)
                // segments, so trees from the last fade-in segments can land on segments that the
                // middle pass also decorates.
                addSprite(n + UtilInst.randomInt(0, 5), firstTreeType, -3.25f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int secondTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 2] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 3] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), secondTreeType, 3.25f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int thirdTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 2] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 3] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), thirdTreeType, -5.65f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int fourthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), fourthTreeType, 5.65f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int fifthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[fifthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[fifthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[fifthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[fifthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), fifthTreeType, -7.05f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int sixthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[sixthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[sixthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[sixthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[sixthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), sixthTreeType, 7.05f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int seventhTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[seventhTreeType, 2] * ((Common.otherObjectsTextureCoordinates[seventhTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[seventhTreeType, 3] * ((Common.otherObjectsTextureCoordinates[seventhTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), seventhTreeType, -9.45f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int eighthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[eighthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[eighthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[eighthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[eighthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), eighthTreeType, 9.45f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int ninthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[ninthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[ninthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[ninthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[ninthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), ninthTreeType, -13.45f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int tenthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[tenthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[tenthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[tenthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[tenthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), tenthTreeType, 13.45f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);
            }
        }

        // The start is rounded up to an int, so it meets the fade-in loop's double bound without
        // skipping a segment.
        for (int n = (int)Math.Ceiling(startSegmentIndex + (endIndex * 0.1f)); n < startSegmentIndex + (endIndex * 0.8); n++) {
            rn = Common.rand.Next(10);

            rn = Common.rand.Next(10);
            // In the middle pass the roadside rows start further out, at ±2.85 plus up to 1.98,
            // instead of the fade-in's ±0.9. The band at ±1.1 is used by the houses on even
            // segments.
            int treeType = treeTypes[Common.rand.Next(3)];
            int x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            int y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), treeType, -2.85f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

            rn = Common.rand.Next(10);
            treeType = treeTypes[Common.rand.Next(3)];
            x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), treeType, 2.85f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

            // Only the first few middle segments get extra outer rows: those with n up to
            // startSegmentIndex + endIndex * 0.1 + 3. With start 100 and endIndex 50 the bound is
            // 108, so segments 105 to 108 get them. These continue the fade-in's rows at ±3.25 and
            // ±5.65 only.
            if (n <= startSegmentIndex + (endIndex * 0.1) + 3) {

                // The first extra tree reuses rn from the right-hand roadside tree, and the third
                // reuses the second tree's value.
                int firstTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 2] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 3] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), firstTreeType, -3.25f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);


                rn = Common.rand.Next(10);
                int secondTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 2] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 3] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), secondTreeType, 3.25f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int thirdTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 2] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 3] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), thirdTreeType, -5.65f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int fourthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), fourthTreeType, 5.65f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);
            }

            // add house on every even segment
            if (n % 2 == 0) {

                // Half of the even segments also get a pair of trees close to the road, from ±1.1
                // out to about ±3.08.
                if (Common.rand.Next(2) == 0) {
                    int firstTreeType = treeTypes[Common.rand.Next(3)];
                    rn = Common.rand.Next(10);
                    x = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 2] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                    y = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 3] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                    addSprite(n + UtilInst.randomInt(0, 5), firstTreeType, -1.1f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                    rn = Common.rand.Next(10);
                    int secondTreeType = treeTypes[Common.rand.Next(3)];
                    x = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 2] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                    y = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 3] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                    addSprite(n + UtilInst.randomInt(0, 5), secondTreeType, 1.1f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);
                }

                // The left house reuses whatever rn was drawn last in this iteration. The ending
                // pass draws a fresh value at this point instead.
                houseTypes = houseColors[Common.rand.Next(3)];

                x = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 2] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 3] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                // Houses go on segment n itself, with no segment jitter and no offset jitter, at
                // exactly ±1.1. So every even segment in the middle pass gets one house on each
                // side.
                addSprite(n, houseTypes, -1.1f, x, y);

                secondHouseType = houseColors[Common.rand.Next(3)];
                rn = Common.rand.Next(10);
                x = (int)(Common.otherObjectsTextureCoordinates[secondHouseType, 2] * ((Common.otherObjectsTextureCoordinates[secondHouseType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[secondHouseType, 3] * ((Common.otherObjectsTextureCoordinates[secondHouseType, 4] + rn) / 100.0f));
                addSprite(n, secondHouseType, 1.1f, x, y);

            }

            // color change
            SegmentType s = segments[n];
            // Middle segments take the palette colours outright, using the same stripe rule as the
            // fade-in. The result no longer depends on the colours the segment held before.
            if (Math.Floor(n / rumbleLength) % 2 == 0) {
                s.grassColor.r = GameController.globalColors[Game.currentMap, sceneType, 1].r;
                s.grassColor.g = GameController.globalColors[Game.currentMap, sceneType, 1].g;
                s.grassColor.b = GameController.globalColors[Game.currentMap, sceneType, 1].b;
            } else {
                s.grassColor.r = GameController.globalColors[Game.currentMap, sceneType, 0].r;
                s.grassColor.g = GameController.globalColors[Game.currentMap, sceneType, 0].g;
                s.grassColor.b = GameController.globalColors[Game.currentMap, sceneType, 0].b;
            }

            s.skyBottomColor.r = GameController.globalColors[Game.currentMap, sceneType, 2].r;
            s.skyBottomColor.g = GameController.globalColors[Game.currentMap, sceneType, 2].g;
            s.skyBottomColor.b = GameController.globalColors[Game.currentMap, sceneType, 2].b;
            // Alpha is set to 1 only for the two sky colours. Grass and fog keep their existing
            // alpha.
            s.skyBottomColor.a = 1.0f;

            s.skyTopColor.r = GameController.globalColors[Game.currentMap, sceneType, 3].r;
            s.skyTopColor.g = GameController.globalColors[Game.currentMap, sceneType, 3].g;
            s.skyTopColor.b = GameController.globalColors[Game.currentMap, sceneType, 3].b;
            s.skyTopColor.a = 1.0f;

            s.fogColor.r = GameController.globalColors[Game.currentMap, sceneType, 1].r;
            s.fogColor.g = GameController.globalColors[Game.currentMap, sceneType, 1].g;
            s.fogColor.b = GameController.globalColors[Game.currentMap, sceneType, 1].b;
        }

        // add ending grass color change
        for (int n = (int)Math.Ceiling(startSegmentIndex + (endIndex * 0.8f)); n < startSegmentIndex + (endIndex); n++) {

            // In the ending pass the grass palette slot is chosen by the same even/odd stripe rule
            // as in the other passes.
            int segmentColorArr = 0;
            // This is the ending length in segments. The factor (n - startSegmentIndex - endIndex
            // * 0.8) / intervalFraction runs 0, 0.1, ..., 0.9 for endIndex 50, over segments 140
            // to 149 when start is 100.
            float intervalFraction = (endIndex * 0.2f);

            SegmentType s = segments[n];
            if (Math.Floor(n / rumbleLength) % 2 == 0) {
                segmentColorArr = 1;
            } else {
                segmentColorArr = 0;
            }

            // This blend runs the opposite way to the fade-in: it starts at the palette colour and
            // moves toward the colour already on the segment. At factor 0 the grass is exactly the
            // palette shade; at 0.9 it is 10% palette and 90% the segment's old colour. Since no
            // earlier pass touches these segments' colours, the area hands back to what they held
            // before this call.
            s.grassColor.r = (GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].r + (s.grassColor.r - GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].r) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction);
            s.grassColor.g = (GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].g + (s.grassColor.g - GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].g) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction);
            s.grassColor.b = (GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].b + (s.grassColor.b - GameController.globalColors[Game.currentMap, sceneType, segmentColorArr].b) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction);

            // sky color change
            s.skyBottomColor.r = GameController.globalColors[Game.currentMap, sceneType, 2].r + (s.skyBottomColor.r - GameController.globalColors[Game.currentMap, sceneType, 2].r) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.skyBottomColor.g = GameController.globalColors[Game.currentMap, sceneType, 2].g + (s.skyBottomColor.g - GameController.globalColors[Game.currentMap, sceneType, 2].g) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.skyBottomColor.b = GameController.globalColors[Game.currentMap, sceneType, 2].b + (s.skyBottomColor.b - GameController.globalColors[Game.currentMap, sceneType, 2].b) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;

            s.skyTopColor.r = GameController.globalColors[Game.currentMap, sceneType, 3].r + (s.skyTopColor.r - GameController.globalColors[Game.currentMap, sceneType, 3].r) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.skyTopColor.g = GameController.globalColors[Game.currentMap, sceneType, 3].g + (s.skyTopColor.g - GameController.globalColors[Game.currentMap, sceneType, 3].g) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.skyTopColor.b = GameController.globalColors[Game.currentMap, sceneType, 3].b + (s.skyTopColor.b - GameController.globalColors[Game.currentMap, sceneType, 3].b) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;

            // Fog again uses slot 1 and is blended back with the same factor as grass and sky. No
            // alpha is set in this pass.
            s.fogColor.r = GameController.globalColors[Game.currentMap, sceneType, 1].r + (s.fogColor.r - GameController.globalColors[Game.currentMap, sceneType, 1].r) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.fogColor.g = GameController.globalColors[Game.currentMap, sceneType, 1].g + (s.fogColor.g - GameController.globalColors[Game.currentMap, sceneType, 1].g) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;
            s.fogColor.b = GameController.globalColors[Game.currentMap, sceneType, 1].b + (s.fogColor.b - GameController.globalColors[Game.currentMap, sceneType, 1].b) * (n - startSegmentIndex - (endIndex * 0.8f)) / intervalFraction;

            // left side of road trees
            rn = Common.rand.Next(10);
            // The ending keeps the middle pass's roadside rows at ±2.85 plus up to 1.98, so the
            // tree line stays at the same distance across the boundary.
            int treeType = treeTypes[Common.rand.Next(3)];

            int x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            int y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), treeType, -2.85f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

            // right side of road trees
            rn = Common.rand.Next(10);
            treeType = treeTypes[Common.rand.Next(3)];
            x = (int)(Common.otherObjectsTextureCoordinates[treeType, 2] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            y = (int)(Common.otherObjectsTextureCoordinates[treeType, 3] * ((Common.otherObjectsTextureCoordinates[treeType, 4] + rn) / 100.0f));
            addSprite(n + UtilInst.randomInt(0, 5), treeType, 2.85f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

            // add trees on the last eight segments of the ending
            if (n >= startSegmentIndex + (endIndex) - 8) {


                // Segments from startSegmentIndex + endIndex - 8 onward (142 to 149 in the
                // example) get all five outer rows again, matching the start of the fade-in. The
                // third, fifth, seventh and ninth trees reuse the rn of the tree before them. When
                // endIndex is 40 or less, the ending is eight segments or fewer, so every ending
                // segment gets these rows.
                rn = Common.rand.Next(10);
                int firstTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 2] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 3] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), firstTreeType, -3.25f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);


                rn = Common.rand.Next(10);
                int secondTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 2] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 3] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), secondTreeType, 3.25f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int thirdTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 2] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[thirdTreeType, 3] * ((Common.otherObjectsTextureCoordinates[thirdTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), thirdTreeType, -5.65f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int fourthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[fourthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[fourthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), fourthTreeType, 5.65f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int fifthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[fifthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[fifthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[fifthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[fifthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), fifthTreeType, -7.05f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int sixthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[sixthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[sixthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[sixthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[sixthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), sixthTreeType, 7.05f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int seventhTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[seventhTreeType, 2] * ((Common.otherObjectsTextureCoordinates[seventhTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[seventhTreeType, 3] * ((Common.otherObjectsTextureCoordinates[seventhTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), seventhTreeType, -9.45f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int eighthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[eighthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[eighthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[eighthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[eighthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), eighthTreeType, 9.45f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                int ninthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[ninthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[ninthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[ninthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[ninthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), ninthTreeType, -13.45f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                rn = Common.rand.Next(10);
                int tenthTreeType = treeTypes[Common.rand.Next(3)];
                x = (int)(Common.otherObjectsTextureCoordinates[tenthTreeType, 2] * ((Common.otherObjectsTextureCoordinates[tenthTreeType, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[tenthTreeType, 3] * ((Common.otherObjectsTextureCoordinates[tenthTreeType, 4] + rn) / 100.0f));
                addSprite(n + UtilInst.randomInt(0, 5), tenthTreeType, 13.45f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);
            }

            // add house on every even segment
            if (n % 2 == 0) {

                // The same 50% pair of trees near the road as in the middle pass.
                if (Common.rand.Next(2) == 0) {
                    int firstTreeType = treeTypes[Common.rand.Next(3)];
                    rn = Common.rand.Next(10);
                    x = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 2] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                    y = (int)(Common.otherObjectsTextureCoordinates[firstTreeType, 3] * ((Common.otherObjectsTextureCoordinates[firstTreeType, 4] + rn) / 100.0f));
                    addSprite(n + UtilInst.randomInt(0, 5), firstTreeType, -1.1f - (Common.rand.Next(100) / 100.0f * 2.0f), x, y);

                    rn = Common.rand.Next(10);
                    int secondTreeType = treeTypes[Common.rand.Next(3)];
                    x = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 2] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                    y = (int)(Common.otherObjectsTextureCoordinates[secondTreeType, 3] * ((Common.otherObjectsTextureCoordinates[secondTreeType, 4] + rn) / 100.0f));
                    addSprite(n + UtilInst.randomInt(0, 5), secondTreeType, 1.1f + (Common.rand.Next(100) / 100.0f * 2.0f), x, y);
                }

                // Unlike the middle pass, a fresh rn is drawn before the left house, and the right
                // house draws its own value too.
                rn = Common.rand.Next(10);
                houseTypes = houseColors[Common.rand.Next(3)];

                x = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 2] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 3] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                addSprite(n, houseTypes, -1.1f, x, y);

                // Here houseTypes is reused for the right-hand house, where the middle pass uses
                // secondHouseType. Both come from houseColors in the same way.
                houseTypes = houseColors[Common.rand.Next(3)];
                rn = Common.rand.Next(10);
                x = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 2] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                y = (int)(Common.otherObjectsTextureCoordinates[houseTypes, 3] * ((Common.otherObjectsTextureCoordinates[houseTypes, 4] + rn) / 100.0f));
                addSprite(n, houseTypes, 1.1f, x, y);
            }
        }

        // add streetlamps
        for (int n = startSegmentIndex; n < startSegmentIndex + (endIndex); n += 5) {
            // Lamps cover the whole area, one on each side at ±0.92 on every fifth segment from
            // startSegmentIndex, with no random placement or size.
            int streetlampType = Common.TYPE_LAMPPOST_1;
            // A lamp's width is scaled by column 4 plus 10 percent, and its height by column 4
            // alone. So lamps come out slightly wider for their height than the table's base
            // proportions, and both sides get the same size.
            int x = (int)(Common.otherObjectsTextureCoordinates[streetlampType, 2] * ((Common.otherObjectsTextureCoordinates[streetlampType, 4] + 10) / 100.0f));
            int y = (int)(Common.otherObjectsTextureCoordinates[streetlampType, 3] * (Common.otherObjectsTextureCoordinates[streetlampType, 4] / 100.0f));
            addSprite(n, streetlampType, 0.92f, x, y);
            x = (int)(Common.otherObjectsTextureCoordinates[streetlampType, 2] * ((Common.otherObjectsTextureCoordinates[streetlampType, 4] + 10) / 100.0f));
            y = (int)(Common.otherObjectsTextureCoordinates[streetlampType, 3] * (Common.otherObjectsTextureCoordinates[streetlampType, 4] / 100.0f));
            addSprite(n, streetlampType, -0.92f, x, y);
        }
    }
}
