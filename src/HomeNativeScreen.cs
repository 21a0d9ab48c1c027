/*
 * Draws the home menu each frame with Unity's immediate-mode GL and keeps the menu's UI
 * GameObjects in step with the selected tab. Render emits shared backdrop layers, then RenderTab,
 * whose first switch shows, hides and lays out the tab objects held by RenderingEngine.rdrEngine,
 * and whose second switch draws that tab's quads and places its text. Most quads follow one
 * pattern: the set* helpers fill the static vertices, texCoords, color, translate and scale
 * fields, a TRS matrix or matIdt goes to GL.MultMatrix, and globalGLDraw emits the strip between
 * GL.Begin and GL.End. Animation counters and text caches live in static fields across frames.
 */
using UnityEngine;
public class HomeNativeScreen
{
    public static int state = 0;
    /// <summary>
    /// Window size used by the aspect corrections below, through the factor f = (actualWindowHeight
    /// / 320) * (480 / actualWindowWidth). At the initial 480 by 320, f is 1. For a 1136 by 640
    /// window, f = 2 * 480 / 1136, about 0.845, so widths multiplied by f shrink by about 15
    /// percent while heights stay the same.
    /// </summary>
    public static int actualWindowWidth = 480;
    public static int actualWindowHeight = 320;
    /// <summary>
    /// Read by RenderStartButton to pick the wobble angle; nothing in this class advances it.
    /// </summary>
    public static int renderAnimCounter = 0;
    /// <summary>
    /// Frame counters for the three filled-star reveals on the mission game-over screen.
    /// RenderGameOverMission holds star1Counter at -15 while the stamp grows, which delays the
    /// first star by 15 frames. Each later star waits until the previous star's counter reaches 5.
    /// </summary>
    public static int star1Counter = 0;
    public static int star2Counter = 0;
    public static int star3Counter = 0;
    /// <summary>
    /// Opacity of the mission map, kept in the range 0 to 1. RenderMissions steps it by 0.04 per
    /// call in the direction given by increaseMissionScreenAlpha and then clamps it.
    /// </summary>
    public static float alphaMissionScreen = 1;
    public static bool increaseMissionScreenAlpha = true;
    /// <summary>
    /// Z rotations in degrees for the swinging light beams. RenderLights1 and RenderLights2 step
    /// each one by a fixed amount per call and reverse it at its bounds; the matching flag below
    /// holds the current direction, where true means increasing.
    /// </summary>
    public static float light1of1Angle = 10;
    public static float light1of2Angle = -10;
    public static float light2of1Angle = 50;
    public static float light2of2Angle = -50;
    public static bool light1of1AngleDirRight = false;
    public static bool light1of2AngleDirRight = true;
    public static bool light2of1AngleDirRight = false;
    public static bool light2of2AngleDirRight = true;
    /// <summary>
    /// One (x, y) pair per mission level, fifteen rows, in the 480 by 320 layout space.
    /// RenderMissionBlocks uses a row as the GL translation of that level's block, and RenderTab
    /// places the matching mission button at the same point shifted 10 right and 10 down before
    /// scaling it to the screen.
    /// </summary>
    public static int[,] missionBlockPos = new int[,]{
	    					{22,215},
	    					{84,215},
	    					{84,153},
                            {146,153},
	    					{208,153},
	    					{208,215},
                            {208,277},
                              {270,277},
                            {332,277},
                            {332,215},
                            {332,153},
                            {394,153},
                            {456,153},
                              {456,215},
                            {456,277}
    };
    /// <summary>
    /// Twelve rows indexed by Game.currentCar, three values each. RenderCar turns them into bar
    /// widths: columns 0 and 1 are divided by 12 and column 2 by 24, so a value equal to its
    /// divisor pushes the covering segment's width to zero.
    /// </summary>
    public static float[,] carProperties1 = new float[,]{{6,4,12},{7.5f,5,13},{8.5f,6,14},{7,7,15},{8.5f,8,16},{9,8.5f,17},{9.5f,8,18},{8,8,19},{9.5f,9,20},{6,5,22},{11,12,24},{12,11,24}};
      
	/// <summary>
	/// Text caches: the number last formatted and its string, so a text object is rewritten only
	/// when the number changes. The -1 start makes the first comparison differ from any total other
	/// than -1, so the first render builds the string.
	/// </summary>
	public static int lastTotalStars = -1;
	public static string lastTotalStarsStr = string.Empty;
	
	public static int lastBestScore = -1;
	public static string lastBestScoreStr = string.Empty;
	
	public static int lastCurrentScore = -1;
	public static string lastCurrentScoreStr = string.Empty;

    /// <summary>
    /// Scratch texture coordinates for the quad being drawn: four (u, v) pairs in strip order,
    /// bottom-left, bottom-right, top-left, top-right. Draw methods overwrite them freely, so each
    /// emission uses whatever values were written last.
    /// </summary>
    private static float[] texCoords = new float[8];

    /// <summary>
    /// Scratch corner positions in the same order as texCoords. For quads drawn with a TRS matrix
    /// they are relative to the pivot that the matrix places, scales and rotates; for quads drawn
    /// with matIdt they already hold final 480 by 320 layout coordinates.
    /// </summary>
    private static Vector3[] vertices =
    {
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(0.0f, 0.0f, 0.0f)
    };

    /// <summary>
    /// Shared colour passed to GL.Color for every strip in this class. setColor writes all four
    /// channels; RenderMissionBlocks writes them one by one so the alpha carries
    /// alphaMissionScreen.
    /// </summary>
    public static Color renderColorObject = new Color(0f,0f,0f,1f);
	public static Vector3 vectorZero = Vector3.zero;
	public static Vector3 vectorOne = Vector3.one;
	/// <summary>
	/// Scratch translation, scale and Euler rotation combined by Matrix4x4.TRS for each placed
	/// quad; rotation receives vectorRotate through eulerAngles just before each matrix is built.
	/// </summary>
	public static Vector3 vectorTranslate = Vector3.zero;
	public static Vector3 vectorScale = Vector3.zero;
	public static Vector3 vectorRotate = Vector3.zero;
	/// <summary>
	/// Identity matrix for quads whose vertices already hold layout coordinates, so no extra
	/// placement is applied to them.
	/// </summary>
	public static Matrix4x4 matIdt = Matrix4x4.identity;
	public static Quaternion rotation = Quaternion.Euler(0, 0, 0);

	/// <summary>
	/// Draws the whole home screen in a fixed sequence: background, the two display-car panels,
	/// dots, both light sets and the glass strip first, then the selected tab's content, and the
	/// title last.
	/// </summary>
	public static void Render()
	{
        RenderBackground();
        RenderDisplayCar();
        RenderDots();
        RenderLights1();
        RenderLights2();
        RenderGlassLayer();
        RenderTab();
        RenderTitle();
	}

    /// <summary>
    /// Runs once per frame. The first switch syncs GameObject visibility with Game.currentTab and
    /// lays out a tab's buttons only on the frame that tab becomes active; the second switch issues
    /// the GL draws and text updates for the same tab. Values outside 0 to 5 fall to the default
    /// cases and change nothing.
    /// </summary>
    public static void RenderTab()
    {
        switch (Game.currentTab)
        {
            case 0 :
                    // This is RenderingEngine's setColor, not the one in this class; each tab
                    // passes its own colour.
                    RenderingEngine.setColor(1.0f, 200.0f / 255.0f, 54.0f / 255.0f, 1.0f);
                    // Layout runs only when the car tab switches on, so its arrow buttons keep the
                    // positions computed from the screen size at that moment. Positions use
                    // integer arithmetic: on a 1024 by 768 screen the left arrow lands at 145 *
                    // 1024 / 480 = 309 (309.33 truncated) and 200 * 768 / 320 = 480.
                    if (!RenderingEngine.rdrEngine.carTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.carTab.SetActive(true);
                        RenderingEngine.rdrEngine.homeScreenCarTabLeftArrowButton.transform.position = new Vector3(145 * Screen.width / 480, 200 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenCarTabLeftArrowButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.2f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.2f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.homeScreenCarTabRightArrowButton.transform.position = new Vector3(370 * Screen.width / 480, 200 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenCarTabRightArrowButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.2f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.2f * Screen.height / 320.0f, 1.0f);
                    }

                    // The buy button shows only for car 10 while Game.car1 is false, or car 11
                    // while Game.car2 is false. RenderCar reads the same flags to choose the lock
                    // or check icon for those two cars.
                    if ((Game.currentCar == 10 && Game.car1 == false) || (Game.currentCar == 11 && Game.car2 == false))
                    {
                        if (!RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.activeSelf)
                        {
                            RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.SetActive(true);                        
                            RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.transform.position = new Vector3(260.5f * Screen.width / 480, 200 * Screen.height / 320, 0.0f);
                            RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.45f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.2f * Screen.height / 320.0f, 1.0f);
                        }
                    }
                    else if (RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.activeSelf)
                    {
                        RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.SetActive(false);
                    }

                    // Each other tab object is switched off only if it is currently active, so
                    // SetActive is called only on an actual change of state.
                    if (RenderingEngine.rdrEngine.missionTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.missionTab.SetActive(false);                        
                    }

                    if (RenderingEngine.rdrEngine.mapTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.mapTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.storeTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.storeTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.settingTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.settingTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.SetActive(false);
                    }
                    break;
                case 1:
                    RenderingEngine.setColor(1.0f, 102.0f / 255.0f, 32.0f / 255.0f, 1.0f);
                    if (RenderingEngine.rdrEngine.carTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.carTab.SetActive(false);
                    }

                    if (!RenderingEngine.rdrEngine.mapTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.mapTab.SetActive(true);
                        // Unlike the car tab, y is computed in float here and is not truncated: a
                        // 750-pixel-high screen gives 468.75 rather than 468. x is still integer
                        // arithmetic.
                        RenderingEngine.rdrEngine.homeScreenMapTabLeftArrowButton.transform.position = new Vector3(145 * Screen.width / 480, 200 * (float)Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenMapTabLeftArrowButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.2f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.2f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.homeScreenMapTabRightArrowButton.transform.position = new Vector3(370 * Screen.width / 480, 200 * (float)Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenMapTabRightArrowButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.2f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.2f * Screen.height / 320.0f, 1.0f);
                    }

                    if (RenderingEngine.rdrEngine.missionTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.missionTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.storeTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.storeTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.settingTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.settingTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.SetActive(false);
                    }
                    break;
                case 2:
                    RenderingEngine.setColor(1.0f, 102.0f / 255.0f, 32.0f / 255.0f, 1.0f);
                    if (RenderingEngine.rdrEngine.carTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.carTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.mapTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.mapTab.SetActive(false);
                    }

                    if (!RenderingEngine.rdrEngine.missionTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.missionTab.SetActive(true);
                        // Fifteen buttons, one per row of missionBlockPos. Example on a 960 by 640
                        // screen: level 3 at (146, 153) goes to ((146 + 10) * 960 / 480, (153 -
                        // 10) * 640 / 320) = (312, 286).
                        for(int i = 0; i < 15; i++)
                        {
                            RenderingEngine.rdrEngine.missionButtons[i].transform.position = new Vector3((missionBlockPos[i, 0] + 10) * Screen.width / 480, (missionBlockPos[i, 1] - 10) * Screen.height / 320, 0.0f);
                            RenderingEngine.rdrEngine.missionButtons[i].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);
                            // Level 0's button is always shown; any other level's button stays
                            // hidden while Common.starsCollected at that index is 0 or less.
                            // RenderMissionBlocks draws a lock over exactly those blocks.
                            if (i != 0 && Common.starsCollected[i] <= 0)
                            {
                                RenderingEngine.rdrEngine.missionButtons[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                RenderingEngine.rdrEngine.missionButtons[i].gameObject.SetActive(true);
                            }
                        }
                        // The back button sits under the mission map at (247.5, 83), the same row
                        // the rank tab uses for its three buttons.
                        RenderingEngine.rdrEngine.backMissionButton.transform.position = new Vector3(247.5f * Screen.width / 480, 83 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.backMissionButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.79f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);

                        // Restarting the fade at 0 on each activation makes RenderMissions fade
                        // the map in over about 25 frames at 0.04 per frame.
                        alphaMissionScreen = 0;
                        increaseMissionScreenAlpha = true;
                    }

                    if (RenderingEngine.rdrEngine.storeTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.storeTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.settingTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.settingTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.SetActive(false);
                    }
                    break;
                case 3:
                    RenderingEngine.setColor(161.0f / 255.0f, 224.0f / 255.0f, 53.0f / 255.0f, 1.0f);
                    if (RenderingEngine.rdrEngine.carTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.carTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.mapTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.mapTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.missionTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.missionTab.SetActive(false);
                    }

                    if (!RenderingEngine.rdrEngine.storeTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.storeTab.SetActive(true);
                        // Three buy buttons are stacked 40 units apart in the left column at x
                        // 190, on y 242, 202 and 162; the remove-ads and restore buttons take the
                        // right column at x 325.
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar3Button.transform.position = new Vector3(190 * Screen.width / 480, 242.0f * Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar3Button.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.9f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar8Button.transform.position = new Vector3(190 * Screen.width / 480, 202.0f * Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar8Button.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.9f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar15Button.transform.position = new Vector3(190 * Screen.width / 480, 162.0f * Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreBuyStar15Button.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.9f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        // The remove-ads button is only positioned while Game.adsRemoved is 0; any
                        // other value deactivates it.
                        if (Game.adsRemoved == 0)
                        {
                            RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.transform.position = new Vector3(325 * Screen.width / 480, 202.0f * Screen.height / 320.0f, 0.0f);
                            RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.9f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        }
                        else
                        {
                            RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.gameObject.SetActive(false);
                        }

                        RenderingEngine.rdrEngine.homeScreenStoreRestoreButton.transform.position = new Vector3(325 * Screen.width / 480, 162.0f * Screen.height / 320.0f, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenStoreRestoreButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.9f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                    }

                    if (RenderingEngine.rdrEngine.settingTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.settingTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.SetActive(false);
                    }
                    break;
                case 5:
                    RenderingEngine.setColor(0.0f, 178.0f / 255.0f, 210.0f / 255.0f, 1.0f);
                    if (RenderingEngine.rdrEngine.carTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.carTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.mapTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.mapTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.missionTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.missionTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.storeTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.storeTab.SetActive(false);
                    }

                    if (RenderingEngine.rdrEngine.settingTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.settingTab.SetActive(false);
                    }

                    // The rank tab is laid out and shown once per activation, together with its
                    // Back, Next and Replay buttons.
                    if (!RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.transform.position = new Vector3(259 * Screen.width / 480, 195 * Screen.height / 320, 0.0f);
                        // 230400 is 480 * 480 and 102400 is 320 * 320, so the x scale equals
                        // parentScaleX * (280 / 480) * (Screen.width / 480), and the y scale uses
                        // 158 / 320 the same way.
                        RenderingEngine.rdrEngine.rankTab.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 280 * Screen.width / 230400.0f, RenderingEngine.parentScaleY * 158 * Screen.height / 102400.0f, 1.0f);
                        RenderingEngine.rdrEngine.rankTab.SetActive(true);

                        // Back and Replay are activated whenever the rank tab opens; Next is
                        // decided by the mode below.
                        RenderingEngine.rdrEngine.gameOverScreenBackButton.gameObject.SetActive(true);
                        RenderingEngine.rdrEngine.gameOverScreenReplayButton.gameObject.SetActive(true);

                        // In cruise mode the ranks info shows and Next is hidden; in any other
                        // mode the ranks info is hidden and Next depends on progress.
                        if (Common.currentMode == MODE.CRUISE)
                        {
                            RenderingEngine.rdrEngine.rankTabRanksInfo.SetActive(true);
                            RenderingEngine.rdrEngine.gameOverScreenNextButton.gameObject.SetActive(false);
                        }
                        else
                        {
                            RenderingEngine.rdrEngine.rankTabRanksInfo.SetActive(false);
                            // Next appears only when the mode is not 15 and Common.starsCollected
                            // for the current mode is above 0.
                            if (Common.currentMode != MODE.CRUISE && Common.currentMode != 15 && Common.starsCollected[Common.currentMode] > 0)
                            {
                                RenderingEngine.rdrEngine.gameOverScreenNextButton.gameObject.SetActive(true);
                            }
                            else
                            {
                                RenderingEngine.rdrEngine.gameOverScreenNextButton.gameObject.SetActive(false);
                            }
                        }

                        // The three buttons sit 100 units apart at x 139.5, 239.5 and 339.5 on the
                        // 480-wide layout, all at y 83.
                        RenderingEngine.rdrEngine.gameOverScreenBackButton.transform.position = new Vector3(139.5f * Screen.width / 480, 83 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.gameOverScreenBackButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.79f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.rankTab.SetActive(true);

                        RenderingEngine.rdrEngine.gameOverScreenNextButton.transform.position = new Vector3(239.5f * Screen.width / 480, 83 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.gameOverScreenNextButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.79f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.rankTab.SetActive(true);

                        RenderingEngine.rdrEngine.gameOverScreenReplayButton.transform.position = new Vector3(339.5f * Screen.width / 480, 83 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.gameOverScreenReplayButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.79f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                        RenderingEngine.rdrEngine.rankTab.SetActive(true);
                        
                        // While the rank tab is up, the tab, start and mission buttons are
                        // switched off; nothing in this method switches them back on.
                        RenderingEngine.rdrEngine.carTabButton.gameObject.SetActive(false);
                        RenderingEngine.rdrEngine.mapTabButton.gameObject.SetActive(false);
                        RenderingEngine.rdrEngine.storeTabButton.gameObject.SetActive(false);
                        RenderingEngine.rdrEngine.settingTabButton.gameObject.SetActive(false);

                        RenderingEngine.rdrEngine.homeScreenStartButton.gameObject.SetActive(false);                        
                        RenderingEngine.rdrEngine.missionTabButton.gameObject.SetActive(false);
                    }                    
                    break;
                case 4 :
					RenderingEngine.setColor (237.0f/255.0f, 21.0f/255.0f, 165.0f/255.0f, 1.0f);
					if (RenderingEngine.rdrEngine.carTab.activeSelf)
					{
						RenderingEngine.rdrEngine.carTab.SetActive(false);
					}
					
					if (RenderingEngine.rdrEngine.mapTab.activeSelf)
					{
						RenderingEngine.rdrEngine.mapTab.SetActive(false);
					}
					
					if (RenderingEngine.rdrEngine.missionTab.activeSelf)
					{
						RenderingEngine.rdrEngine.missionTab.SetActive(false);
					}
					
					if (RenderingEngine.rdrEngine.storeTab.activeSelf)
					{
						RenderingEngine.rdrEngine.storeTab.SetActive(false);
					}
					
					if (!RenderingEngine.rdrEngine.settingTab.activeSelf)
					{
						RenderingEngine.rdrEngine.settingTab.SetActive(true);
						// When Game.musicMuted is 1 the On button variant is shown, otherwise the
						// Off variant. Both use the same spot at (257, 246), and the other variant
						// is always switched off, so exactly one occupies it.
						if (Game.musicMuted == 1)
						{
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.transform.position = new Vector3(257 * Screen.width / 480, 246 * Screen.height / 320, 0.0f);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.gameObject.SetActive(false);
						}
						else
						{
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.transform.position = new Vector3(257 * Screen.width / 480, 246 * Screen.height / 320, 0.0f);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.gameObject.SetActive(false);
						}
						
						// Same swap for the tutorial buttons, driven by Game.tutorialOn, at (257,
						// 204).
						if (Game.tutorialOn)
						{
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.transform.position = new Vector3(257 * Screen.width / 480, 204 * Screen.height / 320, 0.0f);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.gameObject.SetActive(false);
						}
						else
						{
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.transform.position = new Vector3(257 * Screen.width / 480, 204 * Screen.height / 320, 0.0f);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.gameObject.SetActive(false);
						}

                        // The last row of three buttons shares y 162, at x 166, 257 and 348.
                        RenderingEngine.rdrEngine.homeScreenSettingRateNowButton.transform.position = new Vector3(257.0f * Screen.width / 480.0f, 162 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenSettingRateNowButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);

                        RenderingEngine.rdrEngine.homeScreenSettingMoreGamesButton.transform.position = new Vector3(348 * Screen.width / 480, 162 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenSettingMoreGamesButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.6f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);

                        RenderingEngine.rdrEngine.homeScreenSettingFacebookLikeButton.transform.position = new Vector3(166 * Screen.width / 480, 162 * Screen.height / 320, 0.0f);
                        RenderingEngine.rdrEngine.homeScreenSettingFacebookLikeButton.transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.6f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.3f * Screen.height / 320.0f, 1.0f);
                    }

                    if (RenderingEngine.rdrEngine.rankTab.activeSelf)
                    {
                        RenderingEngine.rdrEngine.rankTab.SetActive(false);
                    }
                    break;
            default:
                    break;
        }

        // Runs every frame for the current tab. Tabs 0 and 1 draw the panel, their content, a
        // title text and the profile; tab 2 draws only the mission map; tabs 3 and 4 draw only the
        // panel and profile; tab 5 draws the game-over view that matches the mode plus the
        // profile.
        switch (Game.currentTab)
        {
            case 0 :
                RenderCarsBackground();
                RenderCar();
                // textCanvas[27] is rewritten and repositioned every frame, without the caching
                // used for score texts.
                RenderingEngine.rdrEngine.textCanvas[27].text = "Cars";
                RenderingEngine.rdrEngine.textCanvas[27].transform.position = new Vector3(235 * Screen.width / 480, 275 * Screen.height / 320, 0.0f);                
                RenderingEngine.rdrEngine.textCanvas[27].transform.localScale = new Vector3(RenderingEngine.parentScaleX * Screen.width / 480.0f, RenderingEngine.parentScaleY * Screen.height / 320.0f, 1.0f);
                RenderProfileView();
                break;
            case 1 :
                RenderCarsBackground();                
                RenderMap();
                RenderingEngine.rdrEngine.textCanvas[27].text = "Maps";
                RenderingEngine.rdrEngine.textCanvas[27].transform.position = new Vector3(235 * Screen.width / 480, 275 * Screen.height / 320, 0.0f);
                RenderingEngine.rdrEngine.textCanvas[27].transform.localScale = new Vector3(RenderingEngine.parentScaleX * Screen.width / 480.0f, RenderingEngine.parentScaleY * Screen.height / 320.0f, 1.0f);
                RenderProfileView();
                break;
            case 2 :
                RenderMissions();
                break;
            case 3 :
                RenderCarsBackground();                
                RenderProfileView();
                break;
            case 4 :
                RenderCarsBackground();                
                RenderProfileView();
                break;
            // Cruise mode gets the text-only endless view; every other mode gets the mission view
            // with stamp and stars.
            case 5 :
                    if (Common.currentMode == MODE.CRUISE)
                    {
                        RenderGameOverEndless();
                    }
                    else
                    {
                        RenderGameOverMission();
                    }
                    RenderProfileView();
                    break;
            default :
                break;
                
        }
    }

    /// <summary>
    /// Advances the fade, then draws the path segments before the blocks, so block quads are
    /// emitted after the segments that join them.
    /// </summary>
    public static void RenderMissions()
    {
         // The step is applied before clamping, so the drawn alpha never leaves 0 to 1: from 0 it
         // reads about 0.04, 0.08 and so on, reaching 1 around the 25th call.
         if (increaseMissionScreenAlpha)
        {
            alphaMissionScreen += 0.04f;
        }
        else
        {
            alphaMissionScreen -= 0.04f;
        }
        if (alphaMissionScreen > 1.0f)
        {
            alphaMissionScreen = 1.0f;
        }
        else if (alphaMissionScreen < 0.0f)
        {
            alphaMissionScreen = 0.0f;
        }
            
        RenderMissionPaths();
        for(int i = 0; i < 15; i++)
        {
            RenderMissionBlocks(i);
        }
    }

    /// <summary>
    /// Draws one mission block: the level's tile, a star strip under it, and a lock when the level
    /// is unavailable. All three use renderColorObject with alpha alphaMissionScreen, so they fade
    /// together.
    /// </summary>
    public static void RenderMissionBlocks(int level)
    {
        renderColorObject.r = 1.0f;
        renderColorObject.g = 1.0f;
        renderColorObject.b = 1.0f;
        renderColorObject.a = alphaMissionScreen;

        RenderingEngine.rdrEngine.setMaterialPass(4);

        // A 36-unit square; with the 0.8 scale below it covers 28.8 units centred on the block
        // position.
        vertices[0].x = -18.0f;
		vertices[0].y = -18.0f;
		vertices[1].x = 18.0f;
		vertices[1].y = -18.0f;
		vertices[2].x = -18.0f;
		vertices[2].y = 18.0f;
		vertices[3].x = 18.0f;
		vertices[3].y = 18.0f;
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;            
		// Tiles sit in one row of the 1024 atlas, 68 pixels apart starting at x 4. Level 2 gives u
		// from (4 + 136) / 1024 to (4 + 204) / 1024, that is 140/1024 to 208/1024; v spans pixel
		// rows 8 to 86 from the top, flipped to 938/1024 and 1016/1024.
		texCoords[0] = (4.0f + 68.0f * level) / texSize;
		texCoords[1] = (texSize1 - 8.0f - 78.0f) / texSize1;            
		texCoords[2] = (4.0f + 68.0f  * (level + 1)) / texSize;
		texCoords[3] = (texSize1 - 8.0f - 78.0f) / texSize1;            
		texCoords[4] = (4.0f + 68.0f * level) / texSize;
		texCoords[5] = (texSize1 - 8.0f ) / texSize1;            
		texCoords[6] = (4.0f + 68.0f  * (level + 1)) / texSize;
		texCoords[7] = (texSize1 - 8.0f ) / texSize1;            
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		vectorTranslate.x = missionBlockPos[level, 0];
		vectorTranslate.y = missionBlockPos[level, 1];
		vectorTranslate.z = 0.0f;
		vectorScale.x = 0.8f;
		vectorScale.y = 0.8f;
		vectorScale.z = 1.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		// This first strip is emitted inline rather than through globalGLDraw, with the same
		// corner order.
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		GL.TexCoord2(texCoords[0], texCoords[1]);
		GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
		GL.TexCoord2(texCoords[2], texCoords[3]);
		GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
		GL.TexCoord2(texCoords[4], texCoords[5]);
		GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
		GL.TexCoord2(texCoords[6], texCoords[7]);
		GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
		GL.End();
		// A 40 by 12 quad for the star strip, placed 13 units below the block centre at scale 1.
		vertices[0].x = -20.0f;
		vertices[0].y = -6.0f;
		vertices[1].x = 20.0f;
		vertices[1].y = -6.0f;
		vertices[2].x = -20.0f;
		vertices[2].y = 6.0f;
		vertices[3].x = 20.0f;
		vertices[3].y = 6.0f;
		// The source rectangle is 95 by 31 pixels and moves 30 pixel rows down the atlas per star,
		// with the count taken from Common.starsCollected[level + 1]. With 2 stars the rows are
		// 147 to 178 from the top, so v runs from 846/1024 to 877/1024.
		setTexCoords(358.0f / texSize, (texSize1 - 31.0f - 87.0f - 30 * Common.starsCollected[(level + 1)]) / texSize1, 453.0f / texSize, (texSize1 - 31.0f - 87.0f - 30 * Common.starsCollected[(level + 1)]) / texSize1, 358.0f / texSize, (texSize1 - 87.0f - 30 * Common.starsCollected[(level + 1)]) / texSize1, 453.0f / texSize, (texSize1 - 87.0f - 30 * Common.starsCollected[(level + 1)]) / texSize1);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		vectorTranslate.x = missionBlockPos[level, 0];
		vectorTranslate.y = missionBlockPos[level, 1] - 13;
		vectorTranslate.z = 0.0f;
		vectorScale.x = 1.0f;
		vectorScale.y = 1.0f;
		vectorScale.z = 1.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// Same rule as the mission button visibility in RenderTab: level 0 never gets a lock, and
		// any other level does while its star count is 0 or less.
		if (level != 0 && Common.starsCollected[level] <= 0)
		{
			setColor(1.0f, 1.0f, 1.0f, alphaMissionScreen);
		
			RenderingEngine.rdrEngine.setMaterialPass (4);
			// A 36-unit square at half scale, so the lock covers 18 units, shifted 1 left and 3 up
			// from the block centre.
			setVertices(-18.0f, -18.0f, -2.5f, 18.0f, -18.0f, -2.5f, -18.0f, 18.0f, -2.5f, 18.0f, 18.0f, -2.5f);
			float texSize2 = 1024.0f;
			float texSize3 = 1024.0f;
			setTexCoords(494.0f / texSize2, (texSize3 - 220.0f - 30.0f) / texSize3, 524.0f / texSize2, (texSize3 - 220.0f - 30.0f) / texSize3, 494.0f / texSize2, (texSize3 - 220.0f) / texSize3, 524.0f / texSize2, (texSize3 - 220.0f) / texSize3);
		
			vectorRotate.x = 0.0f;
			vectorRotate.y = 0.0f;
			vectorRotate.z = 0.0f;
			vectorTranslate.x = missionBlockPos[level, 0] - 1;
			vectorTranslate.y = missionBlockPos[level, 1] + 3;
			vectorTranslate.z = 0.0f;
			vectorScale.x = 0.5f;
			vectorScale.y = 0.5f;
			vectorScale.z = 1.0f;
			rotation.eulerAngles = vectorRotate;
			Matrix4x4 matrix2 = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
			GL.MultMatrix(matrix2);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(renderColorObject);
			globalGLDraw();
			GL.End();
		}
    }

    /// <summary>
    /// Mission game-over view: a rating stamp that shrinks into place, three empty star slots, the
    /// earned stars popping in one after another, and the score texts. The animation state lives in
    /// Common.counterStampMission and the three star counters, and advances one step per call.
    /// </summary>
    public static void RenderGameOverMission()
    {
        RenderingEngine.rdrEngine.setMaterialPass(4);
        setColor(1.0f, 1.0f, 1.0f, 1.0f);
		// A 110 by 75 quad, centred below at (240, 247.5) in layout space.
		setVertices(-55.0f, -37.5f, -2.5f, 55.0f, -37.5f, -2.5f, -55.0f, 37.5f, -2.5f, 55.0f, 37.5f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		float diff = 0.0f;
		// Picks the stamp's atlas row by stars earned: 3 or more uses offset 0, 1 or 2 uses 95,
		// and 0 uses 190 pixel rows further down.
		if (GameController.starsEarned >= 3)
		{
			diff = 0.0f;
		}
		else if (GameController.starsEarned >= 1)
		{
			diff = 95.0f;
		}
		else
		{
			diff = 190.0f;
		}

		// The stamp source is 136 by 93 pixels starting at x 619. For 1 or 2 stars the rows are
		// 832 to 925 from the top, so v runs from 99/1024 to 192/1024.
		setTexCoords(619.0f / texSize, (texSize1 - 737.0f - diff - 93.0f) / texSize1, 755.0f / texSize, (texSize1 - 737.0f - diff - 93.0f) / texSize1, 619.0f / texSize, (texSize1 - 737.0f - diff) / texSize1, 755.0f / texSize, (texSize1 - 737.0f - diff) / texSize1);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		vectorTranslate.x = 240.0f;
		vectorTranslate.y = 247.5f;
		vectorTranslate.z = 0.0f;
		vectorScale.x = 1.0f;
		vectorScale.y = 1.0f;
		vectorScale.z = 1.0f;
		
		// While the counter c is under 20 the stamp is oversized and translucent: scale (60 - 2c)
		// / 20 and alpha c / 20, so c = 5 gives scale 2.5 and alpha 0.25, and c = 19 gives 1.1 and
		// 0.95. Once c reaches 20, the scale of 1 and the full alpha set above remain.
		if (Common.counterStampMission < 20)
		{
			vectorScale.x = (60-Common.counterStampMission * 2) / 20.0f;
			vectorScale.y = (60-Common.counterStampMission * 2) / 20.0f;
			vectorScale.z = 1.0f;

            setColor(1.0f, 1.0f, 1.0f, Common.counterStampMission / 20.0f);

			// The counter grows by its own truncated 1.4 multiple each frame, not by a fixed step:
			// starting at 1 it goes 2, 4, 9, 21, so the stamp finishes in four frames. Resetting
			// star1Counter to -15 on every such frame means the star delay starts counting only
			// once the stamp settles.
			Common.counterStampMission += (int)(Common.counterStampMission * 1.4f);
			star1Counter = -15;
			star2Counter = 0;
			star3Counter = 0;
		}

		// Only x is corrected for aspect; with f about 0.845 the stamp's width factor of 1 becomes
		// about 0.845 while its height factor stays 1.
		vectorScale.x *= (1.0f * actualWindowHeight / 320.0f) * (480.0f / actualWindowWidth);
        

        rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
		// Empty slots are drawn at all three positions every frame, whatever was earned; filled
		// stars are emitted after them at the same positions.
		for(int i = 0; i < 3; i++)
		{
			setColor(1.0f, 1.0f, 1.0f, 1.0f);
			setVertices(-16.5f, -16.5f, -2.5f, 16.5f, -16.5f, -2.5f, -16.5f, 16.5f, -2.5f, 16.5f, 16.5f, -2.5f);
			float texSize2 = 1024.0f;
			float texSize3 = 1024.0f;
			// Empty slots read pixel rows 323 to 407 of the atlas; the filled stars below read
			// rows 229 to 313 in the same column, 326 to 424.
			setTexCoords(326.0f / texSize2, (texSize3 - 323.0f - 84.0f) / texSize3, 424.0f / texSize2, (texSize3 - 323.0f - 84.0f) / texSize3, 326.0f / texSize2, (texSize3 - 323.0f) / texSize3, 424.0f / texSize2, (texSize3 - 323.0f) / texSize3);
			
			switch(i)
			{
				case 0 :
						// The outer slots sit 80 - 40f from the centre slot at x 242.5. At f = 1
						// that is 40, giving 202.5, 242.5 and 282.5; at f about 0.845 it is about
						// 46.2, giving about 196.3 and 288.7.
						setTranslate(202.5f - (40.0f - 40.0f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth)), 190.5f, 0.0f);
						break;
				case 1 :
						setTranslate(242.5f , 190.5f, 0.0f);
						break;
				case 2 :
						setTranslate(282.5f + (40.0f - 40.0f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth)), 190.5f, 0.0f);
						break;
			}
			
			
			// Slot width is scaled by 0.8 * f and height by 0.8, so the 33-unit square becomes
			// 26.4 units tall and 26.4 * f wide.
			setScale(0.8f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth), 0.8f, 1.0f);
			vectorRotate.x = 0.0f;
			vectorRotate.y = 0.0f;
			vectorRotate.z = 0.0f;
			rotation.eulerAngles = vectorRotate;
			Matrix4x4 matrix2 = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
			GL.MultMatrix(matrix2);
			GL.Begin(GL.TRIANGLE_STRIP);
			GL.Color(renderColorObject);
			globalGLDraw();
			GL.End();
		}
		// Filled stars appear only once the stamp has finished, and only for i below
		// GameController.starsEarned, so a 0-star result draws none.
		if (Common.counterStampMission >= 20)
		{
			for(int i = 0; i < GameController.starsEarned; i++)
			{
				// While star1Counter is negative no filled star is drawn; it rises by 1 per frame
				// only in the i == 0 pass, giving a 15-frame pause from -15.
				if (star1Counter < 0)
				{
					if (i == 0)
					{
						star1Counter = star1Counter + 1;
					}
				}
				else
				{
					setColor(1.0f, 1.0f, 1.0f, 1.0f);
					setVertices(-16.5f, -16.5f, -2.5f, 16.5f, -16.5f, -2.5f, -16.5f, 16.5f, -2.5f, 16.5f, 16.5f, -2.5f);
					float texSize2 = 1024.0f;
					float texSize3 = 1024.0f;
					setTexCoords(326.0f / texSize2, (texSize3 - 229.0f - 84.0f) / texSize3, 424.0f / texSize2, (texSize3 - 229.0f - 84.0f) / texSize3, 326.0f / texSize2, (texSize3 - 229.0f) / texSize3, 424.0f / texSize2, (texSize3 - 229.0f) / texSize3);
					vectorRotate.x = 0.0f;
					vectorRotate.y = 0.0f;
					vectorRotate.z = 0.0f;
					switch(i)
					{
						case 0 :
								setTranslate(202.5f - (40.0f - 40.0f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth)), 190.5f, 0.0f);
								break;
						case 1 :
								setTranslate(242.5f, 190.5f, 0.0f);
								break;
						case 2 :
								setTranslate(282.5f + (40.0f - 40.0f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth)), 190.5f, 0.0f);
								break;
					}
					setScale(0.8f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth), 0.8f, 1.0f);
					switch(i)
					{
						case 0 :
							// Post-increment: the test uses the old value while scale and tilt use
							// the new one. Old 0 gives counter 1, scale (20 - 3) / 5 = 3.4 and an
							// x tilt of 72 degrees; old 4 gives 5, scale 1.0 and tilt 0. From then
							// on the test fails, the counter keeps rising each frame and the star
							// keeps the 0.8-based scale set above.
							if (star1Counter++ < 5)
							{
								setScale((20 - star1Counter * 3) / 5.0f, (20 - star1Counter * 3) / 5.0f, 1.0f);
								vectorRotate.x = 90 - star1Counter * 18;
								vectorRotate.y = 0.0f;
								vectorRotate.z = 0.0f;
							}
							break;
						case 1 :
							// continue skips drawing star 2 for this frame until star1Counter
							// reaches 5. Because i = 0 is handled first in the same loop, star 2
							// starts on the frame star 1 takes its last animated step.
							if (star1Counter < 5)
							{
								continue;
							}
							if (star2Counter++ < 5)
							{
								setScale((20 - star2Counter * 3) / 5.0f, (20 - star2Counter * 3) / 5.0f, 1.0f);
								vectorRotate.x = 90 - star2Counter * 18;
								vectorRotate.y = 0.0f;
								vectorRotate.z = 0.0f;
							}
							break;
						case 2 :
							// Star 3 follows star 2 the same way, waiting on star2Counter.
							if (star2Counter < 5)
							{
								continue;
							}
							if (star3Counter++ < 5)
							{
								setScale((20 - star3Counter * 3) / 5.0f, (20 - star3Counter * 3) / 5.0f, 1.0f);
								vectorRotate.x = 90 - star3Counter * 18;
								vectorRotate.y = 0.0f;
								vectorRotate.z = 0.0f;
							}
							break;
					}
					rotation.eulerAngles = vectorRotate;
					Matrix4x4 matrix2 = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
					GL.MultMatrix(matrix2);
					GL.Begin(GL.TRIANGLE_STRIP);
					GL.Color(renderColorObject);
					globalGLDraw();
					GL.End();
				}
			}
		}

        
        
		
		// The cache keys here are hundredths, so a change in the second decimal rewrites the text.
		// The endless and stats screens key the same fields on whole units, and each screen
		// rewrites the best score when the slot holds another screen's label.
		if (lastCurrentScore != (int)(Game.currentScore * 100))
		{
			// Example: a score of 3.5 shows as "Miles: 3.50" and stores the key 350.
			lastCurrentScoreStr = "Miles: " + Game.currentScore.ToString("0.00");
			lastCurrentScore = (int)(Game.currentScore * 100);
			RenderingEngine.rdrEngine.textCanvas[17].text = lastCurrentScoreStr;
		}
		// Position and scale are reapplied every frame even when the text is unchanged.
		RenderingEngine.rdrEngine.textCanvas[17].transform.position = new Vector3(209 * Screen.width / 480, 155 * Screen.height / 320, 0.0f);                 
		RenderingEngine.rdrEngine.textCanvas[17].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
		if (lastBestScore != (int)(Game.bestScore[Common.currentMode] * 100) || !lastBestScoreStr.StartsWith("Best Score: "))
		{
			lastBestScoreStr = "Best Score: " + Game.bestScore[Common.currentMode].ToString("0.00");
			lastBestScore = (int)(Game.bestScore[Common.currentMode] * 100);
			RenderingEngine.rdrEngine.textCanvas[18].text = lastBestScoreStr;
		}
        RenderingEngine.rdrEngine.textCanvas[18].transform.position = new Vector3(185 * Screen.width / 480, 139 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[18].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
    }

    /// <summary>
    /// Stores four (u, v) pairs in strip order. Callers mostly pass pixel rectangles of a 1024
    /// atlas as u = x / 1024 and v = (1024 - row) / 1024, with rows counted from the top, so the
    /// larger row number goes to the bottom corners.
    /// </summary>
    public static void setTexCoords(float a1, float a2, float b1, float b2, float c1, float c2, float d1, float d2)
    {
		texCoords[0] = a1;
		texCoords[1] = a2;
		texCoords[2] = b1;
		texCoords[3] = b2;
		texCoords[4] = c1;
		texCoords[5] = c2;
		texCoords[6] = d1;
		texCoords[7] = d2;
    }

    /// <summary>
    /// Callers pass the corners as x, y, z triples; for draws that use matIdt these are final
    /// layout coordinates.
    /// </summary>
    public static void setVertices(float a1, float a2, float a3, float b1, float b2, float b3, float c1, float c2, float c3, float d1, float d2, float d3)
    {
		vertices[0].x = a1;
		vertices[0].y = a2;
		vertices[0].z = a3;
		vertices[1].x = b1;
		vertices[1].y = b2;
		vertices[1].z = b3;
		vertices[2].x = c1;
		vertices[2].y = c2;
		vertices[2].z = c3;
		vertices[3].x = d1;
		vertices[3].y = d2;
		vertices[3].z = d3;
    }

    /// <summary>
    /// Writes the shared colour read by the next GL.Color call. It persists until changed, so a
    /// draw that skips setColor reuses the last colour.
    /// </summary>
    public static void setColor(float a1, float a2, float a3, float b1)
    {
		renderColorObject.r = a1;
		renderColorObject.g = a2;
		renderColorObject.b = a3;
		renderColorObject.a = b1;
    }

    public static void setTranslate(float a1, float a2, float a3)
    {
		vectorTranslate.x = a1;
		vectorTranslate.y = a2;
		vectorTranslate.z = a3;
    }

    public static void setScale(float a1, float a2, float a3)
    {
		vectorScale.x = a1;
		vectorScale.y = a2;
		vectorScale.z = a3;
    }

    /// <summary>
    /// Emits the shared quad as a triangle strip: bottom-left, bottom-right, top-left, top-right,
    /// which covers the rectangle with two triangles. z is always written as 0, whatever
    /// setVertices stored.
    /// </summary>
    public static void globalGLDraw()
    {
		GL.TexCoord2(texCoords[0], texCoords[1]);
		GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
		GL.TexCoord2(texCoords[2], texCoords[3]);
		GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
		GL.TexCoord2(texCoords[4], texCoords[5]);
		GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
		GL.TexCoord2(texCoords[6], texCoords[7]);
		GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
    }

    /// <summary>
    /// Draws eight connecting segments from one 140 by 16 quad, each shifted by distBetBlocks on x
    /// and yDiff on y. Segments with z rotation 90 stand vertical; the others lie horizontal.
    /// </summary>
    public static void RenderMissionPaths()
    {
		float distBetBlocks = 30.0f;
		float yDiff = -5.0f;
		setColor(1.0f, 1.0f, 1.0f, alphaMissionScreen);
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setVertices(-70.0f, -8.0f, -2.5f, 70.0f, -8.0f, -2.5f, -70.0f, 8.0f, -2.5f, 70.0f, 8.0f, -2.5f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		setTexCoords(12.0f / texSize2, (texSize3 - 242.0f - 45.0f) / texSize3, 302.0f / texSize2, (texSize3 - 242.0f - 45.0f) / texSize3, 12.0f / texSize2, (texSize3 - 242.0f) / texSize3, 302.0f / texSize2, (texSize3 - 242.0f) / texSize3);

		// The first segment sits at (48, 215), scaled to half width, so it is 70 by 16 units.
		setTranslate(18.0f + distBetBlocks, 220.0f + yDiff, 0.0f);
		setScale(0.5f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();



		// Rotated 90 degrees with half scale on both axes, so this one is 70 long vertically and 8
		// thick, centred at (84, 179).
		setTranslate(54.0f + distBetBlocks, 184.0f + yDiff, 0.0f);
		setScale(0.5f, 0.5f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 90.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		

		// The remaining segments keep full scale and are 140 long: vertical ones at x 208, 332 and
		// 456 on y 215, flat ones at x 146 and 394 on y 153, and at x 270 on y 277.
		setTranslate(116.0f  + distBetBlocks, 158.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(178.0f + distBetBlocks, 220.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 90.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		

		setTranslate(240.0f + distBetBlocks, 282.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(302.0f + distBetBlocks, 220.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 90.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		

		setTranslate(364.0f  + distBetBlocks, 158.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(426.0f + distBetBlocks, 220.0f + yDiff, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 90.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
    }

    /// <summary>
    /// Draws the profile panel, two icons, and the star-total and name texts that several tabs
    /// share.
    /// </summary>
    public static void RenderProfileView()
    {
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass (18);
		// The panel is drawn in layout coordinates from (13, 169) to (104, 218) with the whole
		// texture, using material pass 18.
		setVertices(13.0f, 169.0f, -2.5f, 104.0f, 169.0f, -2.5f, 13.0f, 218.0f, -2.5f, 104.0f, 218.0f, -2.5f);
		setTexCoords(0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f);
		
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
		
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setVertices(-11.0f, -11.0f, -2.5f, 11.0f, -11.0f, -2.5f, -11.0f, 11.0f, -2.5f, 11.0f, 11.0f, -2.5f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f; 
		setTexCoords(214.0f / texSize2, (texSize3 - 104.0f - 128.0f) / texSize3, 344.0f / texSize2, (texSize3 - 104.0f - 128.0f) / texSize3, 214.0f / texSize2, (texSize3 - 104.0f) / texSize3, 344.0f / texSize2, (texSize3 - 104.0f) / texSize3);
		setTranslate(30.0f, 203.0f, 0.0f);
		// The icons are corrected on y rather than x, by the inverse factor (actualWindowWidth /
		// 480) * (320 / actualWindowHeight). For a 1136 by 640 window that is about 1.183, so the
		// 22-unit icon becomes about 26 units tall.
		setScale(1.0f, 1.0f * (actualWindowWidth / 480.0f) * (320.0f / actualWindowHeight), 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
		
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setVertices(-7.0f, -8.0f, -2.5f, 7.0f, -8.0f, -2.5f, -7.0f, 8.0f, -2.5f, 7.0f, 8.0f, -2.5f);
		float texSize4 = 1024.0f;
		float texSize5 = 1024.0f; 
		setTexCoords(330.0f / texSize4, (texSize5 - 228.0f - 84.0f) / texSize5, 418.0f / texSize4, (texSize5 - 228.0f - 84.0f) / texSize5, 330.0f / texSize4, (texSize5 - 228.0f) / texSize5, 418.0f / texSize4, (texSize5 - 228.0f) / texSize5);
		setTranslate(67.0f, 178.0f, 0.0f);
		setScale(1.0f, 1.0f * (actualWindowWidth / 480.0f) * (320.0f / actualWindowHeight), 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix2 = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix2);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();


		// Common.TOTAL_STARS is called three times when the total changes and once otherwise.
		if (lastTotalStars != Common.TOTAL_STARS())
		{
			lastTotalStarsStr = Common.TOTAL_STARS().ToString("0");
			lastTotalStars = Common.TOTAL_STARS();
			RenderingEngine.rdrEngine.textCanvas[19].text = lastTotalStarsStr;
		}
        RenderingEngine.rdrEngine.textCanvas[19].transform.position = new Vector3(78 * Screen.width / 480, 173 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[19].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 

        // The name text is assigned every frame with no cache.
        RenderingEngine.rdrEngine.textCanvas[26].text = VelrinorBoard.PlayerName;
        RenderingEngine.rdrEngine.textCanvas[26].transform.position = new Vector3(45 * Screen.width / 480, 203 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[26].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320.0f, 1.0f);                 
    }
    
    /// <summary>
    /// Endless game-over view: only the score and best-score texts in the upper left, with no GL
    /// draws.
    /// </summary>
    public static void RenderGameOverEndless()
    {
		// The key is the truncated whole score, so the text is rebuilt only when the whole part
		// changes; between rebuilds it keeps the value formatted at the last rebuild, rounded by
		// the "0" format.
		if (lastCurrentScore != (int)Game.currentScore)
		{
			lastCurrentScoreStr = "Score: " + Game.currentScore.ToString("0");
			lastCurrentScore = (int)Game.currentScore;
			RenderingEngine.rdrEngine.textCanvas[17].text = lastCurrentScoreStr;
		}
			
        RenderingEngine.rdrEngine.textCanvas[17].transform.position = new Vector3(128 * Screen.width / 480, 285 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[17].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
			
		// The best score is formatted with two decimals but keyed on its whole part, so a change
		// only in the decimals does not rewrite the text.
		if (lastBestScore != (int)Game.bestScore[Common.currentMode] || !lastBestScoreStr.StartsWith("Best Score: "))
		{
			lastBestScoreStr = "Best Score: " + Game.bestScore[Common.currentMode].ToString("0.00");
			lastBestScore = (int)Game.bestScore[Common.currentMode];
			RenderingEngine.rdrEngine.textCanvas[18].text = lastBestScoreStr;
		}

        RenderingEngine.rdrEngine.textCanvas[18].transform.position = new Vector3(128 * Screen.width / 480, 269 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[18].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
	}

	/// <summary>
	/// Seven soft dots from one unit quad, each sized by its scale: two at alpha 0.4 sized 35 and
	/// 30, three at alpha 0.2 sized 100, and two more at alpha 0.4 sized 60.
	/// </summary>
	public static void RenderDots()
	{
		setColor(1.0f, 1.0f, 1.0f, 0.4f);
    	RenderingEngine.rdrEngine.setMaterialPass (4);
		// A 1 by 1 quad centred on the origin, so the scale passed to TRS equals the dot's size in
		// layout units.
		setVertices(-0.5f, -0.5f, -2.5f, 0.5f, -0.5f, -2.5f, -0.5f, 0.5f, -2.5f, 0.5f, 0.5f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		
		setTexCoords(443.0f / texSize, (texSize1 - 723.0f - 82.0f) / texSize1, 525.0f / texSize, (texSize1 - 723.0f - 82.0f) / texSize1, 443.0f / texSize, (texSize1 - 723.0f) / texSize1, 525.0f / texSize, (texSize1 - 723.0f) / texSize1);
	   	setTranslate(24.0f, 217.0f, 0.0f);
		setScale(35.0f, 35.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(64.0f, 190.0f, 0.0f);
		setScale(30.0f, 30.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// This colour applies to the following dots because they all share renderColorObject and
		// the vertices and texCoords set once at the top.
		setColor(1.0f, 1.0f, 1.0f, 0.2f);
		setTranslate(172.0f, 200.0f, 0.0f);
		setScale(100.0f, 100.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(348.0f, 225.0f, 0.0f);
		setScale(100.0f, 100.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(262.0f, 125.0f, 0.0f);
		setScale(100.0f, 100.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();




		setColor(1.0f, 1.0f, 1.0f, 0.4f);

		setTranslate(436.0f, 170.0f, 0.0f);
		setScale(60.0f, 60.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		setTranslate(174.0f, 285.0f, 0.0f);
		setScale(60.0f, 60.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// A strip across the full 480 width from y 82 to 307, drawn with material pass 23.
	/// </summary>
	public static void RenderGlassLayer()
	{
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass(23);
		setVertices(0.0f, 82.0f, -2.5f, 480.0f, 82.0f, -2.5f, 0.0f, 307.0f, -2.5f, 480.0f, 307.0f, -2.5f);
		// u runs from 0 to 100 across the width while v spans 0 to 1, so if the texture wraps it
		// repeats 100 times horizontally.
		setTexCoords(0.0f, 0.0f, 100.0f, 0.0f, 0.0f, 1.0f, 100.0f, 1.0f);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// Draws one wide beam hanging from (250, 330), above the top edge of the 320-high layout, and
	/// advances the swing angles.
	/// </summary>
	public static void RenderLights1()
	{
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass(4);
		// The quad extends from y -180 up to 0, so its top edge is the pivot and rotation swings
		// the lower end; scale 4 on x makes it 240 units wide.
		setVertices(-30.0f, -180.0f, -2.5f, 30.0f, -180.0f, -2.5f, -30.0f, 0.0f, -2.5f, 30.0f, 0.0f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		
		setTexCoords(423.0f / texSize, (texSize1 - 796.0f - 228.0f) / texSize1, 561.0f / texSize, (texSize1 - 796.0f - 228.0f) / texSize1, 423.0f / texSize, (texSize1 - 796.0f) / texSize1, 561.0f / texSize, (texSize1 - 796.0f) / texSize1);
	   	setTranslate(250.0f, 330.0f, 0.0f);
		setScale(4.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = light1of1Angle;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// light1of1Angle moves 0.1 degree per call and turns at about 5 and -5. Starting at 10 and
		// decreasing, it takes about 150 calls to first reach -5, then about 100 calls per sweep.
		if (light1of1AngleDirRight)
		{
			light1of1Angle += 0.1f;
			if (light1of1Angle >= 5)
			{
				light1of1AngleDirRight = !light1of1AngleDirRight;
			}
		}
		else
		{
			light1of1Angle -= 0.1f;
			if (light1of1Angle <= -5)
			{
				light1of1AngleDirRight = !light1of1AngleDirRight;
			}
		}

		// light1of2Angle follows the same pattern between about -10 and 10.
		if (light1of2AngleDirRight)
		{
			light1of2Angle += 0.1f;
			if (light1of2Angle >= 10)
			{
				light1of2AngleDirRight = !light1of2AngleDirRight;
			}
		}
		else
		{
			light1of2Angle -= 0.1f;
			if (light1of2Angle <= -10)
			{
				light1of2AngleDirRight = !light1of2AngleDirRight;
			}
		}
	}

	/// <summary>
	/// Draws two faint beams, 600 long and 120 wide, hanging from (430, 320) and (50, 320) at alpha
	/// 0.2 with material pass 10, then advances their angles.
	/// </summary>
	public static void RenderLights2()
	{
		setColor(1.0f, 1.0f, 1.0f, 0.2f);
		RenderingEngine.rdrEngine.setMaterialPass(10);
		setVertices(-30.0f, -600.0f, -2.5f, 30.0f, -600.0f, -2.5f, -30.0f, 0.0f, -2.5f, 30.0f, 0.0f, -2.5f);
		// v runs from 0 to 50 along the beam length, repeating the texture along it if its wrap
		// mode allows.
		setTexCoords(0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 50.0f, 1.0f, 50.0f);
	   	setTranslate(430.0f, 320.0f, 0.0f);
		setScale(2.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = light2of1Angle;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	   	setTranslate(50.0f, 320.0f, 0.0f);
		setScale(2.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = light2of2Angle;
		rotation.eulerAngles = vectorRotate;
		matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// light2of1Angle moves 0.7 degree per call between about -50 and 5. light2of2Angle starts
		// at the negated value, moves the opposite way and turns at the negated bounds, so it
		// stays the mirror of light2of1Angle and the two beams swing symmetrically.
		if (light2of1AngleDirRight)
		{
			light2of1Angle += 0.7f;
			if (light2of1Angle >= 5)
			{
				light2of1AngleDirRight = !light2of1AngleDirRight;
			}
		}
		else
		{
			light2of1Angle -= 0.7f;
			if (light2of1Angle <= -50)
			{
				light2of1AngleDirRight = !light2of1AngleDirRight;
			}
		}

		if (light2of2AngleDirRight)
		{
			light2of2Angle += 0.7f;
			if (light2of2Angle >= 50)
			{
				light2of2AngleDirRight = !light2of2AngleDirRight;
			}
		}
		else
		{
			light2of2Angle -= 0.7f;
			if (light2of2Angle <= -5)
			{
				light2of2AngleDirRight = !light2of2AngleDirRight;
			}
		}
	}

	/// <summary>
	/// Content panel from (130, 134) to (385, 272) in layout coordinates, material pass 18, with u
	/// running 0 to 50 across.
	/// </summary>
	public static void RenderCarsBackground()
	{
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		RenderingEngine.rdrEngine.setMaterialPass (18);
		setVertices(130.0f, 134.0f, -2.5f, 385.0f, 134.0f, -2.5f, 130.0f, 272.0f, -2.5f, 385.0f, 272.0f, -2.5f);
		setTexCoords(0.0f, 0.0f, 50.0f, 0.0f, 0.0f, 1.0f, 50.0f, 1.0f);
		
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// Car tab content: a frame, the selected car, three property bars and the lock or check state.
	/// </summary>
	public static void RenderCar()
	{
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-90.0f, -32.0f, -2.5f, 90.0f, -32.0f, -2.5f, -90.0f, 37.0f, -2.5f, 90.0f, 37.0f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		// The frame uses a 257 by 64 pixel atlas rectangle, stretched by 1.7 * f on x and 1 on y,
		// so the 180-unit quad is 306 units wide at f = 1.
		setTexCoords(764.0f / texSize, (texSize1 - 93.0f - 64.0f) / texSize1, 1021.0f / texSize, (texSize1 - 93.0f - 64.0f) / texSize1, 764.0f / texSize, (texSize1 - 93.0f) / texSize1, 1021.0f / texSize, (texSize1 - 93.0f) / texSize1);
		setTranslate(255.0f, 235.0f, 0.0f);
		setScale(1.7f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth), 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-90.0f, -25.0f, -2.5f, 90.0f, -25.0f, -2.5f, -90.0f, 25.0f, -2.5f, 90.0f, 25.0f, -2.5f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		// Car images are stacked 71 pixel rows apart from row 176. Car 2 reads rows 318 to 389,
		// giving v from (1024 - 389) / 1024 to (1024 - 318) / 1024.
		setTexCoords(763.0f / texSize2, (texSize3 - 176.0f - 71.0f * (Game.currentCar + 1)) / texSize3, 1020.0f / texSize2, (texSize3 - 176.0f - 71.0f * (Game.currentCar + 1)) / texSize3, 763.0f / texSize2, (texSize3 - 176.0f - 71.0f * Game.currentCar) / texSize3, 1020.0f / texSize2, (texSize3 - 176.0f - 71.0f * Game.currentCar) / texSize3);
		setTranslate(255.0f, 235.0f, 0.0f);
		// The car image uses 0.85 * f and 0.85, so the 180 by 50 quad is 153 by 42.5 at f = 1.
		setScale(0.85f * actualWindowHeight / 320.0f * (480.0f / actualWindowWidth), 0.85f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;	
		Matrix4x4 matrix2 = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);

		GL.MultMatrix(matrix2);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// Each property row is three strips: a label at x 140 to 220, a 135-unit track from x 235,
		// and a covering segment over the track's right part whose left edge moves right as the
		// value grows.
		RenderCarPropertyElement(480.0f, 91.0f, 173.0f, 29.0f, 140.0f, 180.0f, 80.0f, 10.0f);
		RenderCarPropertyElement(15.0f, 351.0f, 296.0f, 14.0f, 235.0f, 179.0f, 135.0f, 8.0f);
		// Example for a value of 6: the covering segment starts at 235 + 135 * 6 / 12 = 302.5 and
		// is 67.5 wide, leaving the left half of the track uncovered.
		RenderCarPropertyElement(15.0f, 371.0f, 296.0f, 14.0f, 235.0f + 135.0f * carProperties1[Game.currentCar, 0] / 12.0f, 179.0f, 135.0f - 135.0f * carProperties1[Game.currentCar, 0] / 12.0f, 8.0f);
		
		RenderCarPropertyElement(480.0f, 116.0f, 173.0f, 29.0f, 140.0f, 165.0f, 80.0f, 10.0f);
		RenderCarPropertyElement(15.0f, 351.0f, 296.0f, 14.0f, 235.0f, 164.0f, 135.0f, 8.0f);
		RenderCarPropertyElement(15.0f, 371.0f, 296.0f, 14.0f, 235.0f + 135.0f * carProperties1[Game.currentCar, 1] / 12.0f, 164.0f, 135.0f - 135.0f * carProperties1[Game.currentCar, 1] / 12.0f, 8.0f);
		
		RenderCarPropertyElement(480.0f, 144.0f, 173.0f, 29.0f, 140.0f, 150.0f, 80.0f, 10.0f);
		RenderCarPropertyElement(15.0f, 351.0f, 296.0f, 14.0f, 235.0f, 149.0f, 135.0f, 8.0f);
		// The third property uses 24 as its divisor, so a value of 12 also leaves half the track
		// uncovered.
		RenderCarPropertyElement(15.0f, 371.0f, 296.0f, 14.0f, 235.0f + 135.0f * carProperties1[Game.currentCar, 2] / 24.0f, 149.0f, 135.0f - 135.0f * carProperties1[Game.currentCar, 2] / 24.0f, 8.0f);
	
		// Cars 0 to 9 unlock by total stars against Game.carStarsRequired; while locked, the
		// required-count message is drawn as well.
		if (Game.currentCar <= 9)
		{
			if (Common.TOTAL_STARS() < Game.carStarsRequired[Game.currentCar])
			{
				RenderLockMsg(0);
				RenderLockOrCheckImg(0);
			}
			else
			{
				RenderLockOrCheckImg(1);
			}
		}
		
		// Cars 10 and 11 unlock by the Game.car1 and Game.car2 flags instead of stars, and show no
		// message.
		if (Game.currentCar == 10)
		{
			if (Game.car1)
			{
				RenderLockOrCheckImg(1);
			}
			else
			{
				RenderLockOrCheckImg(0);
			}
		}
		if (Game.currentCar == 11)
		{
			if (Game.car2)
			{
				RenderLockOrCheckImg(1);
			}
			else
			{
				RenderLockOrCheckImg(0);
			}
		}
	}

	/// <summary>
	/// Map tab content: the selected map image and its lock state, unlocked by total stars against
	/// Game.mapStarsRequired.
	/// </summary>
	public static void RenderMap()
	{
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-89.0f, -50.0f, -2.5f, 89.0f, -50.0f, -2.5f, -89.0f, 50.0f, -2.5f, 89.0f, 50.0f, -2.5f);

		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		// Map images are stacked 200 pixel rows apart from row 423, each 198 rows tall; map 1
		// reads rows 623 to 821.
		setTexCoords(8.0f / texSize2, (texSize3 - 423.0f - Game.currentMap * 200 - 198.0f) / texSize3, 352.0f / texSize2, (texSize3 - 423.0f - Game.currentMap * 200 - 198.0f) / texSize3, 8.0f / texSize2, (texSize3 - 423.0f - Game.currentMap * 200) / texSize3, 352.0f / texSize2, (texSize3 - 423.0f - Game.currentMap * 200) / texSize3);
		setTranslate(254.0f, 210.0f, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		if (Common.TOTAL_STARS() < Game.mapStarsRequired[Game.currentMap])
		{
			RenderLockMsg(1);
			RenderLockOrCheckImg(0);
		}
		else
		{
			RenderLockOrCheckImg(1);
		}
	}

	/// <summary>
	/// Draws one axis-aligned strip in layout coordinates from a pixel rectangle of the atlas. The
	/// tex* values are atlas pixels with texTop counted from the top; the pos* values are layout
	/// units with posTop as the upper edge.
	/// </summary>
	public static void RenderCarPropertyElement(float texLeft, float texTop, float texW, float texH, float posLeft, float posTop, float posW, float posH)
	{
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		// Bottom corners sit at posTop - posH and top corners at posTop, and the texture rows map
		// the same way, so the image is not flipped.
		setVertices(posLeft, posTop - posH, -2.5f, posLeft + posW, posTop - posH, -2.5f, posLeft, posTop, -2.5f, posLeft + posW, posTop, -2.5f);
		// Example from the first label call: texture (480, 91, 173, 29) becomes u 480/1024 to
		// 653/1024 and v 904/1024 to 933/1024; position (140, 180, 80, 10) becomes x 140 to 220
		// and y 170 to 180.
		setTexCoords(texLeft / texSize2, (texSize3 - (texTop + texH)) / texSize3, (texLeft + texW) / texSize2, (texSize3 - (texTop + texH)) / texSize3, texLeft / texSize2, (texSize3 - texTop) / texSize3, (texLeft + texW) / texSize2, (texSize3 - texTop) / texSize3);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// Draws the lock icon (type 0) or the check icon (type 1) at (365, 250) as a 20-unit square.
	/// </summary>
	public static void RenderLockOrCheckImg(int type)
	{
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-10.0f, -10.0f, -2.5f, 10.0f, -10.0f, -2.5f, -10.0f, 10.0f, -2.5f, 10.0f, 10.0f, -2.5f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		// type moves the source 90 pixels left: type 0 reads x 674 to 749 and type 1 reads 584 to
		// 659, both on rows 180 to 255.
		setTexCoords((674 - type * 90) / texSize2, (texSize3 - 180.0f - 75.0f) / texSize3, (749 - type * 90) / texSize2, (texSize3 - 180.0f - 75.0f) / texSize3, (674 - type * 90) / texSize2, (texSize3 - 180.0f) / texSize3, (749 - type * 90) / texSize2, (texSize3 - 180.0f) / texSize3);
		setTranslate(365.0f, 250.0f, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// Draws the small icon and the required-stars text. type 0 is the car tab and any other value
	/// the map tab; it decides the positions and which requirement is printed.
	/// </summary>
	public static void RenderLockMsg(int type)
	{
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-10.0f, -10.0f, -2.5f, 10.0f, -10.0f, -2.5f, -10.0f, 10.0f, -2.5f, 10.0f, 10.0f, -2.5f);
		float texSize2 = 1024.0f;
		float texSize3 = 1024.0f;
		setTexCoords(540.0f / texSize2, (texSize3 - 252.0f) / texSize3, 567.0f / texSize2, (texSize3 - 252.0f) / texSize3, 540.0f / texSize2, (texSize3 - 225.0f) / texSize3, 567.0f / texSize2, (texSize3 - 225.0f) / texSize3);
		float squeezeH = 0;

		// On the car tab the icon shifts right as the requirement grows: more than 19 moves it 7
		// units, more than 9 moves it 4, otherwise 0.
		if (Game.currentTab == 0)
		{
			if (Game.carStarsRequired[Game.currentCar] > 19)
			{
				squeezeH = 7;
			}
			else if (Game.carStarsRequired[Game.currentCar] > 9)
			{
				squeezeH = 4;
			}
		}
        // Map messages sit at a fixed point, (237, 150); car messages sit higher at y 195, shifted
        // by squeezeH.
        if (type != 0)
        {
            setTranslate(237.0f, 150.0f, 0.0f);
        }
        else
        {
            setTranslate(230.0f + squeezeH, 195.0f, 0.0f);
        }

		setScale(0.5f, 0.5f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		// The text is the requirement followed by a fixed suffix, rebuilt on every call.
		RenderingEngine.rdrEngine.textCanvas[16].text = ((type != 0) ? Game.mapStarsRequired[Game.currentMap] : Game.carStarsRequired[Game.currentCar]).ToString() + "      to unlock";
        if (type != 0)
        {
            RenderingEngine.rdrEngine.textCanvas[16].transform.position = new Vector3(220 * Screen.width / 480, 145 * Screen.height / 320, 0.0f);
        }
        else
        {
            RenderingEngine.rdrEngine.textCanvas[16].transform.position = new Vector3(218 * Screen.width / 480, 190 * Screen.height / 320, 0.0f);
        }
        RenderingEngine.rdrEngine.textCanvas[16].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
    }

	/// <summary>
	/// A full 480 by 320 backdrop in layout coordinates, material pass 20, with u running 0 to 8
	/// across the width.
	/// </summary>
	public static void RenderBackground()
	{
		RenderingEngine.rdrEngine.setMaterialPass (20);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(0.0f, 0.0f, -2.5f, 480.0f, 0.0f, -2.5f, 0.0f, 320.0f, -2.5f, 480.0f, 320.0f, -2.5f);
		setTexCoords(0.0f, 0.0f, 8.0f, 0.0f, 0.0f, 1.0f, 8.0f, 1.0f);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

    /// <summary>
    /// Places the score, best-score and star-total texts along y 307 and draws an icon at (440,
    /// 312). It shares the text caches with the game-over views.
    /// </summary>
    public static void RenderStats()
    {
		if (lastCurrentScore != (int)Game.currentScore)
		{
			lastCurrentScoreStr = "Score: " + Game.currentScore.ToString("0");
			lastCurrentScore = (int)Game.currentScore;
			RenderingEngine.rdrEngine.textCanvas[17].text = lastCurrentScoreStr;
		}
        RenderingEngine.rdrEngine.textCanvas[17].transform.position = new Vector3(5 * Screen.width / 480, 307 * Screen.height / 320, 0.0f);                 
		
		if (lastBestScore != (int)Game.bestScore[Common.currentMode] || !lastBestScoreStr.StartsWith("Best: "))
		{
			lastBestScoreStr = "Best: " + Game.bestScore[Common.currentMode].ToString("0.00");
			lastBestScore = (int)Game.bestScore[Common.currentMode];
			RenderingEngine.rdrEngine.textCanvas[18].text = lastBestScoreStr;
		}
        RenderingEngine.rdrEngine.textCanvas[18].transform.position = new Vector3(200 * Screen.width / 480, 307 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[18].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 

		RenderingEngine.rdrEngine.setMaterialPass (4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(-7.0f, -7.0f, -2.5f, 7.0f, -7.0f, -2.5f, -7.0f, 7.0f, -2.5f, 7.0f, 7.0f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		// Here v is written as 1 - 169/1024 for the bottom and that plus 51/1024 for the top, that
		// is 855/1024 to 906/1024.
		setTexCoords(102.0f / texSize, (texSize1 - 169.0f) / texSize1, 144.0f / texSize, (texSize1 - 169.0f) / texSize1, 102.0f / texSize, (texSize1 - 169.0f + 51.0f) / texSize1, 144.0f / texSize, (texSize1 - 169.0f + 51.0f) / texSize1);
		setTranslate(440.0f, 312.0f, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		if (lastTotalStars != Common.TOTAL_STARS())
		{
			lastTotalStarsStr = Common.TOTAL_STARS().ToString("0");
			lastTotalStars = Common.TOTAL_STARS();
			RenderingEngine.rdrEngine.textCanvas[19].text = lastTotalStarsStr;
		}
        RenderingEngine.rdrEngine.textCanvas[19].transform.position = new Vector3(450 * Screen.width / 480, 307 * Screen.height / 320, 0.0f);                 
        RenderingEngine.rdrEngine.textCanvas[19].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480.0f, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320.0f, 1.0f);                 
	}

    /// <summary>
    /// Draws a fixed square backing from (368, 49) to (459, 138), then an 82 by 30 label over it at
    /// (412, 92), tilted by an angle taken from renderAnimCounter.
    /// </summary>
    public static void RenderStartButton()
    {
		RenderingEngine.rdrEngine.setMaterialPass (4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(368.0f, 49.0f, -2.5f, 459.0f, 49.0f, -2.5f, 368.0f, 138.0f, -2.5f, 459.0f, 138.0f, -2.5f);
		float texSize = 1024.0f;
		float texSize1 = 1024.0f;
		setTexCoords(415.0f / texSize, (texSize1 - 2.0f - 104.0f) / texSize1, 511.0f / texSize, (texSize1 - 2.0f - 104.0f) / texSize1, 415.0f / texSize, (texSize1 - 2.0f - 0.0f) / texSize1, 511.0f / texSize, (texSize1 - 2.0f - 0.0f) / texSize1);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
		setVertices(-41.0f, -15.0f, -2.5f, 41.0f, -15.0f, -2.5f, -41.0f, 15.0f, -2.5f, 41.0f, 15.0f, -2.5f);
		setTexCoords(279.0f / texSize, (texSize1 - 44.0f) / texSize1, 402.0f / texSize, (texSize1 - 44.0f) / texSize1, 279.0f / texSize, (texSize1 - 1.0f - 0.0f) / texSize1, 402.0f / texSize, (texSize1 - 1.0f - 0.0f) / texSize1);
		setTranslate(412.0f, 92.0f, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);

		// The angle stays 15 outside counts 20 to 39. Inside, it climbs 2 per count to 25 at 24,
		// falls to 15 at 29 and to 5 at 34, then climbs back to 15 at 39; for example, count 32
		// gives 15 - 2 * 3 = 9.
		float angle = 15;
		float speed = 2.0f;
		if (renderAnimCounter >= 20 && renderAnimCounter < 25)
		{
			angle = 15 + speed * (renderAnimCounter - 19);
		}
		if (renderAnimCounter >= 25 && renderAnimCounter < 30)
		{
			angle = 25 - speed * (renderAnimCounter - 24);
		}
		if (renderAnimCounter >= 30 && renderAnimCounter < 35)
		{
			angle = 15 - speed * (renderAnimCounter - 29);
		}
		if (renderAnimCounter >= 35 && renderAnimCounter < 40)
		{
			angle = 5 + speed * (renderAnimCounter - 34);
		}

		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = angle;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// Draws the title in the upper-left corner, from x 0 to 113 and y 228 to 320, moved 3 up.
	/// </summary>
	public static void RenderTitle()
	{
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(0.0f, 228.0f, -2.5f, 113.0f, 228.0f, -2.5f, 0.0f, 320.0f, -2.5f, 113.0f, 320.0f, -2.5f);
		float texSize2 = 1024.0f;
		// These v values come straight from pixel rows, without the 1024 flip used elsewhere.
		setTexCoords(0.0f, 804.0f / texSize2, 210.0f / texSize2, 804.0f / texSize2, 0.0f, 943.0f / texSize2, 210.0f / texSize2, 943.0f / texSize2);

		setTranslate(-0.0f, 3.0f, 0.0f);
		// Scaling about x 0 keeps the left edge fixed: at f about 0.845 the title spans 0 to about
		// 95.5.
		setScale(1.0f* actualWindowHeight / 320.0f * (480.0f / actualWindowWidth), 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
	}

	/// <summary>
	/// A 340 by 320 quad moved 70 right, covering x 70 to 410 and so centred on x 240, with the
	/// whole texture and material pass 14.
	/// </summary>
	public static void RenderPopUpBackground()
    {
        RenderingEngine.rdrEngine.setMaterialPass(14);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(0.0f, 0.0f, 0.0f, 340.0f, 0.0f, 0.0f, 0.0f, 320.0f, 0.0f, 340.0f, 320.0f, 0.0f);
		setTexCoords(0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f);
		setTranslate(70.0f, 0.0f, 0.0f);
		setScale(1.0f, 1.0f, 1.0f);
		vectorRotate.x = 0.0f;
		vectorRotate.y = 0.0f;
		vectorRotate.z = 0.0f;
		rotation.eulerAngles = vectorRotate;
		Matrix4x4 matrix = Matrix4x4.TRS(vectorTranslate, rotation, vectorScale);
		GL.MultMatrix(matrix);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
    }

    /// <summary>
    /// Two overlapping panels along the bottom, x 0 to 257 and 223 to 482, both y -2 to 192,
    /// sharing 34 units; the second reaches 2 units past the right edge.
    /// </summary>
    public static void RenderDisplayCar()
    {
		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(0.0f, -2.0f, -2.5f, 257.0f, -2.0f, -2.5f, 0.0f, 192.0f, -2.5f, 257.0f, 192.0f, -2.5f);
		// These coordinates are given as ready fractions of the atlas rather than as pixel / 1024.
		setTexCoords(0.4248046875f, 0.5410156250f, 0.7480468750f, 0.541015625f, 0.4248046875f, 0.7519531250f, 0.7480468750f, 0.7519531250f);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();

		RenderingEngine.rdrEngine.setMaterialPass(4);
		setColor(1.0f, 1.0f, 1.0f, 1.0f);
		setVertices(223.0f, -2.0f, -2.5f, 482.0f, -2.0f, -2.5f, 223.0f, 192.0f, -2.5f, 482.0f, 192.0f, -2.5f);
		setTexCoords(0.4248046875f, 0.3125000000f, 0.7460937500f, 0.3125f, 0.4248046875f, 0.5234375000f, 0.7460937500f, 0.5234375f);
		GL.MultMatrix(matIdt);
		GL.Begin(GL.TRIANGLE_STRIP);
		GL.Color(renderColorObject);
		globalGLDraw();
		GL.End();
    }
}
