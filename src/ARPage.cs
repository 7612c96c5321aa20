/*
 * Draws the AR camera page with Unity's immediate-mode GUI: a bottom navigation bar, a take-photo
 * button, a blinking search hint, share and tap hints that fade out, a badge-unlock prompt that
 * slides up, and a white flash while a screenshot is taken. Start fills texture paths, button
 * styles and per-resolution badge rectangles, and must run before OnGUI and
 * reloadTextureAboutLanguage because both use the styles it creates. Each OnGUI call takes one of
 * three branches: capture a screenshot, draw the menu with either the unlock prompt or the marker
 * indicators, or draw the white mask. Other code moves the page between these states through the
 * public callbacks and flags. Each layout exists twice: fixed pixels for 800x480, and design
 * pixels multiplied by UICommon's width and height scales for every other device type.
 */
using UnityEngine;

public class ARPage : ScriptableObject
{
	/// <summary>
	/// Length in seconds of the white flash: showWhiteMask's fade-out alpha reaches 0 when
	/// ellapseMaskTime reaches this value.
	/// </summary>
	public const float takePhotoTime = 1f;

	/// <summary>
	/// Cleared when a capture starts and set again by finishCaptureScreenshot; while false, OnGUI
	/// draws only the white mask.
	/// </summary>
	public bool bShowNavMenu = true;

	/// <summary>
	/// This field and the other string fields hold resource paths, which UICommon loads again on
	/// every draw call.
	/// </summary>
	private string bkgTexture;

	/// <summary>
	/// Sizes every per-badge array, so valid badge indexes run from 0 to 12.
	/// </summary>
	private const int maxBadgeCount = 13;

	/// <summary>
	/// Index into imgSearch, switched between 0 and 1 by the frame counter to make the search image
	/// blink.
	/// </summary>
	private int currentSearchImage;

	private string[] imgSearch = new string[2];

	private string txtSearch;

	/// <summary>
	/// Both showUnlockPrompt variants index the badge arrays with this value, so it must be between
	/// 0 and 12 whenever detectMarkerName is non-null.
	/// </summary>
	public int unlockBadgeIndex = -1;

	private string[] imgBadge = new string[maxBadgeCount];

	/// <summary>
	/// Filled by Start800x480 or Start854x480, depending on the device type.
	/// </summary>
	private Rect[] rcBadge = new Rect[maxBadgeCount];

	private string[] txtBadge = new string[maxBadgeCount];

	private Rect[] rcBadgeText = new Rect[maxBadgeCount];

	private GUIStyle btnTakeStyle;

	private GUIStyle btnHomeStyle;

	private GUIStyle btnSettingStyle;

	private GUIStyle btnMovieStyle;

	private GUIStyle btnMissionStyle;

	private GUIStyle btnYesStyle;

	private GUIStyle btnNoStyle;

	private GUIStyle btnCloseStyle;

	private GUIStyle btnTwitterStyle;

	private GUIStyle btnFacebookStyle;

	private GUIStyle btnReplayStyle;

	private string bkgUnlockPrompt;

	private string txtUnlock;

	private string txtShareUnlock;

	/// <summary>
	/// Set while the unlock prompt is on screen and cleared by hideBadge; while it is true, the
	/// search hint is suppressed.
	/// </summary>
	private bool canShowBadgePrompt;

	private string whiteMask;

	private string[] txtTap = new string[maxBadgeCount];

	private string txtShareHint;

	private string txtShareTwitterHint;

	/// <summary>
	/// While true, txtShowTapTime stops advancing, so the tap hint keeps its current alpha.
	/// </summary>
	public bool canShowTapText;

	/// <summary>
	/// Starting at 10 seconds puts the share hints past their fade-out, so they begin invisible;
	/// the post callbacks reset them to 0.
	/// </summary>
	private float txtShowShareTime = 10f;

	private float txtShowTwitterShareTime = 10f;

	/// <summary>
	/// The tap hint alpha is 1 - t * 0.5: full at 0, gone at 2 seconds, and negative at the
	/// starting value of 10, so the hint starts hidden.
	/// </summary>
	public float txtShowTapTime = 10f;

	/// <summary>
	/// Vertical offset of the unlock prompt group. onUnlockMarker sets it to 300 scaled pixels and
	/// showUnlockPrompt lowers it to 0, which slides the prompt up.
	/// </summary>
	private float yUnlockOffset = 300f;

	/// <summary>
	/// Set by onDetectMarker and by the take button, and cleared by finishLoadingScreenshot; while
	/// it is true, the search hint is hidden.
	/// </summary>
	public bool detectMarker;

	/// <summary>
	/// Blocks the take button from the end of a capture until resetTakeButton runs.
	/// </summary>
	public bool hasPhoto;

	/// <summary>
	/// Set by the take button and consumed on the next OnGUI call, so each press produces one
	/// capture.
	/// </summary>
	public bool isTakingPhoto;

	public string detectMarkerName;

	/// <summary>
	/// Seconds since the capture started; drives the white mask alpha.
	/// </summary>
	private float ellapseMaskTime;

	/// <summary>
	/// These two alphas start at 1 and are lowered each frame by Update, down to floors of 0.5 and
	/// 0.8.
	/// </summary>
	private float aNavBackground = 1f;

	private float aStartButton = 1f;

	/// <summary>
	/// Badge rectangles in fixed 800x480 pixels, tuned one by one because the badge images differ
	/// in size; every badge's text strip spans the full width at y 282.
	/// </summary>
	private void Start800x480()
	{
		rcBadge[0] = new Rect(16f, 243f, 125f, 142f);
		rcBadge[1] = new Rect(20f, 250f, 122f, 131f);
		rcBadge[2] = new Rect(16f, 251f, 114f, 131f);
		rcBadge[3] = new Rect(19f, 225f, 116f, 158f);
		rcBadge[4] = new Rect(-2f, 246f, 150f, 134f);
		rcBadge[5] = new Rect(14f, 229f, 133f, 154f);
		rcBadge[6] = new Rect(22f, 227f, 108f, 153f);
		rcBadge[7] = new Rect(21f, 237f, 112f, 145f);
		rcBadge[8] = new Rect(21f, 266f, 112f, 117f);
		rcBadge[9] = new Rect(-3f, 262f, 158f, 114f);
		rcBadge[10] = new Rect(4f, 248f, 159f, 134f);
		rcBadge[11] = new Rect(-5f, 249f, 165f, 134f);
		rcBadge[12] = new Rect(17f, 247f, 125f, 134f);
		for (int i = 0; i < maxBadgeCount; i++)
		{
			rcBadgeText[i] = new Rect(0f, 282f, 800f, 50f);
		}
	}

	/// <summary>
	/// Same badge layout as the 800x480 version, shifted right by 27 design pixels (badge 0: 16
	/// becomes 43) and multiplied by the screen scales; the text strip moves to y 283 and spans 854
	/// design pixels.
	/// </summary>
	private void Start854x480()
	{
		rcBadge[0] = new Rect(43f * UICommon.wScreenScale, 243f * UICommon.hScreenScale, 125f * UICommon.wScreenScale, 142f * UICommon.hScreenScale);
		rcBadge[1] = new Rect(47f * UICommon.wScreenScale, 250f * UICommon.hScreenScale, 122f * UICommon.wScreenScale, 131f * UICommon.hScreenScale);
		rcBadge[2] = new Rect(43f * UICommon.wScreenScale, 251f * UICommon.hScreenScale, 114f * UICommon.wScreenScale, 131f * UICommon.hScreenScale);
		rcBadge[3] = new Rect(46f * UICommon.wScreenScale, 225f * UICommon.hScreenScale, 116f * UICommon.wScreenScale, 158f * UICommon.hScreenScale);
		rcBadge[4] = new Rect(25f * UICommon.wScreenScale, 246f * UICommon.hScreenScale, 150f * UICommon.wScreenScale, 134f * UICommon.hScreenScale);
		rcBadge[5] = new Rect(41f * UICommon.wScreenScale, 229f * UICommon.hScreenScale, 133f * UICommon.wScreenScale, 154f * UICommon.hScreenScale);
		rcBadge[6] = new Rect(49f * UICommon.wScreenScale, 227f * UICommon.hScreenScale, 108f * UICommon.wScreenScale, 153f * UICommon.hScreenScale);
		rcBadge[7] = new Rect(48f * UICommon.wScreenScale, 237f * UICommon.hScreenScale, 112f * UICommon.wScreenScale, 145f * UICommon.hScreenScale);
		rcBadge[8] = new Rect(48f * UICommon.wScreenScale, 266f * UICommon.hScreenScale, 112f * UICommon.wScreenScale, 117f * UICommon.hScreenScale);
		rcBadge[9] = new Rect(24f * UICommon.wScreenScale, 262f * UICommon.hScreenScale, 158f * UICommon.wScreenScale, 114f * UICommon.hScreenScale);
		rcBadge[10] = new Rect(31f * UICommon.wScreenScale, 248f * UICommon.hScreenScale, 159f * UICommon.wScreenScale, 134f * UICommon.hScreenScale);
		rcBadge[11] = new Rect(22f * UICommon.wScreenScale, 249f * UICommon.hScreenScale, 165f * UICommon.wScreenScale, 134f * UICommon.hScreenScale);
		rcBadge[12] = new Rect(44f * UICommon.wScreenScale, 247f * UICommon.hScreenScale, 125f * UICommon.wScreenScale, 134f * UICommon.hScreenScale);
		for (int i = 0; i < maxBadgeCount; i++)
		{
			rcBadgeText[i] = new Rect(0f, 283f * UICommon.hScreenScale, 854f * UICommon.wScreenScale, 50f * UICommon.hScreenScale);
		}
	}

	/// <summary>
	/// Creates all button styles. Take, home, mission, movie and setting get their textures only in
	/// reloadTextureAboutLanguage, which is why that call comes last.
	/// </summary>
	public void Start()
	{
		bkgTexture = "Home/bkg5Buttons";
		imgSearch[0] = "AR/imgSearch1";
		imgSearch[1] = "AR/imgSearch2";
		bkgUnlockPrompt = "AR/bkgUnlockPrompt";
		whiteMask = "AR/whiteMask";
		btnTakeStyle = new GUIStyle();
		btnHomeStyle = new GUIStyle();
		btnMissionStyle = new GUIStyle();
		btnMovieStyle = new GUIStyle();
		btnSettingStyle = new GUIStyle();
		btnCloseStyle = new GUIStyle();
		btnCloseStyle.normal.background = UICommon.loadTexture("AR/btnCancel");
		btnCloseStyle.active.background = UICommon.loadTexture("AR/btnCancelSel");
		btnTwitterStyle = new GUIStyle();
		btnTwitterStyle.normal.background = UICommon.loadTexture("AR/btnTwitter");
		btnTwitterStyle.active.background = UICommon.loadTexture("AR/btnTwitterSel");
		btnFacebookStyle = new GUIStyle();
		btnFacebookStyle.normal.background = UICommon.loadTexture("AR/btnFacebook");
		btnFacebookStyle.active.background = UICommon.loadTexture("AR/btnFacebookSel");
		btnYesStyle = new GUIStyle();
		btnYesStyle.normal.background = UICommon.loadTexture("AR/btnYes");
		btnYesStyle.active.background = UICommon.loadTexture("AR/btnYesSel");
		btnNoStyle = new GUIStyle();
		btnNoStyle.normal.background = UICommon.loadTexture("AR/btnNo");
		btnNoStyle.active.background = UICommon.loadTexture("AR/btnNoSel");
		for (int i = 0; i < maxBadgeCount; i++)
		{
			// Resource numbering starts at 1, so index 0 maps to "AR/Badge 1 copy" and index 12 to
			// "AR/Badge 13 copy".
			imgBadge[i] = "AR/Badge " + (i + 1) + " copy";
		}
		// Every device type other than DT_800x480 uses the scaled 854-wide layout.
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			Start800x480();
		}
		else
		{
			Start854x480();
		}
		btnReplayStyle = new GUIStyle();
		btnReplayStyle.normal.background = UICommon.loadTexture("Badge/btnReplay");
		btnReplayStyle.active.background = UICommon.loadTexture("Badge/btnReplaySel");
		reloadTextureAboutLanguage();
	}

	/// <summary>
	/// Resets the paths and button textures that depend on the current language, and can be called
	/// again after a language change. It dereferences the styles from Start, so it must not run
	/// before Start.
	/// </summary>
	public void reloadTextureAboutLanguage()
	{
		txtShareUnlock = "Badge/txtShareTitle";
		txtUnlock = "AR/txtUnlock";
		txtSearch = "AR/txtSearch";
		for (int i = 0; i < maxBadgeCount; i++)
		{
			// Text and tap images are numbered from 1, matching the badge images.
			txtBadge[i] = "AR/ar_txt" + (i + 1);
			txtTap[i] = "AR/txtTap" + (i + 1);
		}
		btnTakeStyle.normal.background = UICommon.loadTexture("AR/btnTakePhoto");
		btnTakeStyle.active.background = UICommon.loadTexture("AR/btnTakePhotoSel");
		btnHomeStyle.normal.background = UICommon.loadTexture("Home/btnHome");
		btnHomeStyle.active.background = UICommon.loadTexture("Home/btnHomeSel");
		btnMissionStyle.normal.background = UICommon.loadTexture("Home/btnMission");
		btnMissionStyle.active.background = UICommon.loadTexture("Home/btnMissionSel");
		btnMovieStyle.normal.background = UICommon.loadTexture("Home/btnMovie");
		btnMovieStyle.active.background = UICommon.loadTexture("Home/btnMovieSel");
		btnSettingStyle.normal.background = UICommon.loadTexture("Home/btnSetting");
		btnSettingStyle.active.background = UICommon.loadTexture("Home/btnSettingSel");
		txtShareHint = "AR/txtShareHint";
		txtShareTwitterHint = "AR/txtShareTwitterHint";
	}

	/// <summary>
	/// Entry point for drawing. The capture branch runs only on the call after the take button is
	/// pressed, and it clears isTakingPhoto so the capture is not repeated.
	/// </summary>
	public void OnGUI()
	{
		if (isTakingPhoto)
		{
			Application.CaptureScreenshot("screenshot.png");
			Root.singletonRef.startLoadScreenshot();
			isTakingPhoto = false;
			// Hiding the menu switches later calls to the white mask until finishCaptureScreenshot
			// sets the flag again; resetting ellapseMaskTime restarts the flash from alpha 0.
			bShowNavMenu = false;
			ellapseMaskTime = 0f;
		}
		else if (bShowNavMenu)
		{
			// A non-null marker name, set by onUnlockMarker, replaces the marker indicators with
			// the sliding unlock prompt.
			if (detectMarkerName != null)
			{
				canShowBadgePrompt = true;
				showUnlockPrompt();
			}
			else
			{
				showMarker13Indicator();
			}
			// Drawn after the prompt or indicators so that the navigation bar sits on top of them.
			showNavMenu();
		}
		else
		{
			showWhiteMask();
		}
	}

	/// <summary>
	/// Draws the 800x480 menu: search hint, navigation bar, take button, share hints, tap hint and
	/// replay button. It also advances the hint timers once per call.
	/// </summary>
	private void showNavMenu800x480()
	{
		// 3 - t * 0.5 < 0 holds only when t > 6, so the search hint shows only when no marker is
		// detected, no prompt is up, and both share hints have fully faded.
		if (!detectMarker && 3f - txtShowShareTime * 0.5f < 0f && 3f - txtShowTwitterShareTime * 0.5f < 0f && !canShowBadgePrompt)
		{
			// Frames 16 to 29 of each 30-frame cycle show image 1 and frames 0 to 15 show image 0,
			// so the hint blinks about every half cycle.
			if (Time.frameCount % 30 > 15)
			{
				currentSearchImage = 1;
			}
			else
			{
				currentSearchImage = 0;
			}
			GUI.DrawTexture(new Rect(297f, 113f, 209f, 147f), UICommon.loadTexture(imgSearch[currentSearchImage]));
			GUI.DrawTexture(new Rect(249f, 332f, 306f, 35f), UICommon.loadTexture(txtSearch));
		}
		// The incoming GUI color is saved here and restored at the end, so the alpha changes below
		// do not leak into later GUI calls.
		Color color = GUI.color;
		Color color2 = color;
		color2.a = aNavBackground;
		GUI.color = color2;
		GUI.DrawTexture(new Rect(0f, 404f, 800f, 76f), UICommon.loadNormalTexture(bkgTexture));
		// Each navigation button sets the page name on Root before calling the matching goto
		// method, then plays the click sound.
		if (GUI.Button(new Rect(3f, 410f, 149f, 70f), string.Empty, btnHomeStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Home;
			Root.singletonRef.gotoHome();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(146f, 410f, 149f, 70f), string.Empty, btnMissionStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Mission;
			Root.singletonRef.gotoMission();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(508f, 410f, 149f, 70f), string.Empty, btnMovieStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_MovieInfo;
			Root.singletonRef.gotoMovie();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(651f, 410f, 149f, 70f), string.Empty, btnSettingStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Setting;
			Root.singletonRef.gotoSetting();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		color2 = color;
		color2.a = aStartButton;
		GUI.color = color2;
		// Drawn with the slowly fading aStartButton alpha, which never drops below 0.8.
		if (GUI.Button(new Rect(274f, 392f, 255f, 88f), string.Empty, btnTakeStyle))
		{
			// A press starts a capture only when no capture is running and no photo is pending.
			// Every press resets the tap timer, which hides the tap hint.
			if (!isTakingPhoto && !hasPhoto)
			{
				// Camera and animation are stopped first, so the screenshot taken on the next
				// OnGUI call shows a still frame.
				STATIC.global_update_key = false;
				CameraDevice.Instance.Stop();
				STATIC.stop_ani();
				isTakingPhoto = true;
				detectMarker = true;
				// Swapping the pressed texture for the normal one means the button gives no
				// pressed feedback until resetTakeButton restores it.
				btnTakeStyle.active.background = UICommon.loadTexture("AR/btnTakePhoto");
				Root.singletonRef.showReplayButton = false;
				Root.singletonRef.playUISound("Audio/Camera_Opt2");
			}
			txtShowTapTime = 10f;
		}
		color2 = color;
		// Up to 3 seconds the hint keeps the inherited alpha. After that the alpha is 3 - t / 2: 1
		// at 4 seconds, 0.5 at 5 and 0 at 6. With the starting value of 10 the alpha is -2, so the
		// hint stays hidden.
		if (txtShowShareTime > 3f)
		{
			color2.a = 3f - txtShowShareTime * 0.5f;
		}
		GUI.color = color2;
		GUI.DrawTexture(new Rect(231f, 239f, 342f, 35f), UICommon.loadTexture(txtShareHint));
		color2 = color;
		if (txtShowTwitterShareTime > 3f)
		{
			color2.a = 3f - txtShowTwitterShareTime * 0.5f;
		}
		GUI.color = color2;
		GUI.DrawTexture(new Rect(245f, 239f, 314f, 35f), UICommon.loadTexture(txtShareTwitterHint));
		// A tap hint is drawn for any selected badge except index 6. Badge 8, and badge 11 in
		// Simplified Chinese, use a 100-pixel-tall rectangle; badge 12 uses its own text only in
		// Simplified Chinese and falls back to txtTap[0] otherwise.
		if (Root.singletonRef.selectedBadgeIndex > -1 && Root.singletonRef.selectedBadgeIndex != 6)
		{
			color2 = color;
			color2.a = 1f - txtShowTapTime * 0.5f;
			GUI.color = color2;
			if (Root.singletonRef.selectedBadgeIndex == 8 || (Root.singletonRef.selectedBadgeIndex == 11 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_ChineseSimple))
			{
				GUI.DrawTexture(new Rect(120f, 180f, 560f, 100f), UICommon.loadTexture(txtTap[Root.singletonRef.selectedBadgeIndex]));
			}
			else if (Root.singletonRef.selectedBadgeIndex == 12)
			{
				if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_ChineseSimple)
				{
					GUI.DrawTexture(new Rect(120f, 180f, 560f, 35f), UICommon.loadTexture(txtTap[12]));
				}
				else
				{
					GUI.DrawTexture(new Rect(120f, 180f, 560f, 35f), UICommon.loadTexture(txtTap[0]));
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(120f, 180f, 560f, 35f), UICommon.loadTexture(txtTap[Root.singletonRef.selectedBadgeIndex]));
			}
		}
		GUI.color = color;
		// Timers advance by the frame delta after drawing; the tap timer pauses while
		// canShowTapText is set.
		if (!canShowTapText)
		{
			txtShowTapTime += Time.deltaTime;
		}
		txtShowShareTime += Time.deltaTime;
		txtShowTwitterShareTime += Time.deltaTime;
		// Because of the short-circuit, the replay button is drawn only when Root allows it and
		// STATIC.idle_key is set. A click looks up the GLOBAL component on the "Root" object each
		// time.
		if (Root.singletonRef.showReplayButton && STATIC.idle_key && GUI.Button(new Rect(714f, 14f, 48f, 49f), string.Empty, btnReplayStyle))
		{
			GLOBAL global = GameObject.Find("Root").GetComponent("GLOBAL") as GLOBAL;
			global.replayAnimation();
		}
	}

	/// <summary>
	/// Same logic as showNavMenu800x480, with x positions shifted by 27 design pixels, all values
	/// scaled, and the bar background widened from -8 to 863.
	/// </summary>
	private void showNavMenu854x480()
	{
		// Shows only when t > 6 for both share timers, no marker is detected and no prompt is up.
		if (!detectMarker && 3f - txtShowShareTime * 0.5f < 0f && 3f - txtShowTwitterShareTime * 0.5f < 0f && !canShowBadgePrompt)
		{
			if (Time.frameCount % 30 > 15)
			{
				currentSearchImage = 1;
			}
			else
			{
				currentSearchImage = 0;
			}
			GUI.DrawTexture(new Rect(324f * UICommon.wScreenScale, 113f * UICommon.hScreenScale, 209f * UICommon.wScreenScale, 147f * UICommon.hScreenScale), UICommon.loadTexture(imgSearch[currentSearchImage]));
			GUI.DrawTexture(new Rect(276f * UICommon.wScreenScale, 333f * UICommon.hScreenScale, 306f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtSearch));
		}
		Color color = GUI.color;
		Color color2 = color;
		color2.a = aNavBackground;
		GUI.color = color2;
		GUI.DrawTexture(new Rect(-8f * UICommon.wScreenScale, 404f * UICommon.hScreenScale, 871f * UICommon.wScreenScale, 128f * UICommon.hScreenScale), UICommon.loadNormalTexture(bkgTexture));
		if (GUI.Button(new Rect(30f * UICommon.wScreenScale, 410f * UICommon.hScreenScale, 149f * UICommon.wScreenScale, 72f * UICommon.hScreenScale), string.Empty, btnHomeStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Home;
			Root.singletonRef.gotoHome();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(173f * UICommon.wScreenScale, 410f * UICommon.hScreenScale, 149f * UICommon.wScreenScale, 72f * UICommon.hScreenScale), string.Empty, btnMissionStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Mission;
			Root.singletonRef.gotoMission();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(535f * UICommon.wScreenScale, 410f * UICommon.hScreenScale, 149f * UICommon.wScreenScale, 72f * UICommon.hScreenScale), string.Empty, btnMovieStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_MovieInfo;
			Root.singletonRef.gotoMovie();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if (GUI.Button(new Rect(678f * UICommon.wScreenScale, 410f * UICommon.hScreenScale, 149f * UICommon.wScreenScale, 72f * UICommon.hScreenScale), string.Empty, btnSettingStyle))
		{
			Root.singletonRef.pageName = Root.PageName.PN_Setting;
			Root.singletonRef.gotoSetting();
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		color2 = color;
		color2.a = aStartButton;
		GUI.color = color2;
		// Button is 264 design pixels wide here, against 255 in the 800x480 layout.
		if (GUI.Button(new Rect(296f * UICommon.wScreenScale, 392f * UICommon.hScreenScale, 264f * UICommon.wScreenScale, 88f * UICommon.hScreenScale), string.Empty, btnTakeStyle))
		{
			if (!isTakingPhoto && !hasPhoto)
			{
				STATIC.global_update_key = false;
				CameraDevice.Instance.Stop();
				STATIC.stop_ani();
				isTakingPhoto = true;
				detectMarker = true;
				btnTakeStyle.active.background = UICommon.loadTexture("AR/btnTakePhoto");
				Root.singletonRef.showReplayButton = false;
				Root.singletonRef.playUISound("Audio/Camera_Opt2");
			}
			txtShowTapTime = 10f;
		}
		color2 = color;
		if (txtShowShareTime > 3f)
		{
			color2.a = 3f - txtShowShareTime * 0.5f;
		}
		GUI.color = color2;
		GUI.DrawTexture(new Rect(258f * UICommon.wScreenScale, 239f * UICommon.hScreenScale, 342f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtShareHint));
		color2 = color;
		if (txtShowTwitterShareTime > 3f)
		{
			color2.a = 3f - txtShowTwitterShareTime * 0.5f;
		}
		GUI.color = color2;
		GUI.DrawTexture(new Rect(272f * UICommon.wScreenScale, 239f * UICommon.hScreenScale, 314f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtShareTwitterHint));
		// Same badge selection as the 800x480 version: 6 is skipped, 8 and Chinese 11 are tall,
		// and 12 falls back to index 0 outside Simplified Chinese.
		if (Root.singletonRef.selectedBadgeIndex > -1 && Root.singletonRef.selectedBadgeIndex != 6)
		{
			color2 = color;
			color2.a = 1f - txtShowTapTime * 0.5f;
			GUI.color = color2;
			if (Root.singletonRef.selectedBadgeIndex == 8 || (Root.singletonRef.selectedBadgeIndex == 11 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_ChineseSimple))
			{
				GUI.DrawTexture(new Rect(148f * UICommon.wScreenScale, 180f * UICommon.hScreenScale, 560f * UICommon.wScreenScale, 100f * UICommon.hScreenScale), UICommon.loadTexture(txtTap[Root.singletonRef.selectedBadgeIndex]));
			}
			else if (Root.singletonRef.selectedBadgeIndex == 12)
			{
				if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_ChineseSimple)
				{
					GUI.DrawTexture(new Rect(148f * UICommon.wScreenScale, 180f * UICommon.hScreenScale, 560f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtTap[12]));
				}
				else
				{
					GUI.DrawTexture(new Rect(148f * UICommon.wScreenScale, 180f * UICommon.hScreenScale, 560f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtTap[0]));
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(148f * UICommon.wScreenScale, 180f * UICommon.hScreenScale, 560f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtTap[Root.singletonRef.selectedBadgeIndex]));
			}
		}
		GUI.color = color;
		if (!canShowTapText)
		{
			txtShowTapTime += Time.deltaTime;
		}
		txtShowShareTime += Time.deltaTime;
		txtShowTwitterShareTime += Time.deltaTime;
		if (Root.singletonRef.showReplayButton && STATIC.idle_key && GUI.Button(new Rect(741f * UICommon.wScreenScale, 14f * UICommon.hScreenScale, 48f * UICommon.wScreenScale, 49f * UICommon.hScreenScale), string.Empty, btnReplayStyle))
		{
			GLOBAL global = GameObject.Find("Root").GetComponent("GLOBAL") as GLOBAL;
			global.replayAnimation();
		}
	}

	/// <summary>
	/// Dispatches on device type, as Start did when it built the rectangles.
	/// </summary>
	private void showNavMenu()
	{
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			showNavMenu800x480();
		}
		else
		{
			showNavMenu854x480();
		}
	}

	/// <summary>
	/// Only hides the search hint; the unlock prompt is driven separately by onUnlockMarker.
	/// </summary>
	public void onDetectMarker()
	{
		detectMarker = true;
	}

	/// <summary>
	/// Places the prompt 300 scaled pixels below its rest position; showUnlockPrompt then slides it
	/// up. The caller must also set unlockBadgeIndex to a valid badge.
	/// </summary>
	public void onUnlockMarker(string markerName)
	{
		detectMarkerName = markerName;
		yUnlockOffset = 300f * UICommon.hScreenScale;
	}

	/// <summary>
	/// Clearing both fields sends OnGUI back to the marker indicators and lets the search hint
	/// reappear.
	/// </summary>
	public void hideBadge()
	{
		canShowBadgePrompt = false;
		detectMarkerName = null;
	}

	/// <summary>
	/// Everything inside the group is positioned relative to it, so moving the group by
	/// yUnlockOffset slides the whole prompt together.
	/// </summary>
	private void showUnlockPrompt800x480()
	{
		GUI.BeginGroup(new Rect(0f, 0f + yUnlockOffset, 800f, 480f));
		GUI.DrawTexture(new Rect(0f, 244f, 800f, 170f), UICommon.loadNormalTexture(bkgUnlockPrompt));
		GUI.DrawTexture(new Rect(0f, 317f, 800f, 40f), UICommon.loadTexture(txtUnlock));
		GUI.DrawTexture(rcBadgeText[unlockBadgeIndex], UICommon.loadTexture(txtBadge[unlockBadgeIndex]));
		GUI.DrawTexture(rcBadge[unlockBadgeIndex], UICommon.loadNormalTexture(imgBadge[unlockBadgeIndex]));
		GUI.DrawTexture(new Rect(661f, 284f, 120f, 40f), UICommon.loadTexture(txtShareUnlock));
		// The share type is set before each share call, so Root handles the share as a badge
		// share.
		if (GUI.Button(new Rect(667f, 321f, 48f, 48f), string.Empty, btnFacebookStyle))
		{
			Root.singletonRef.shareType = Root.ShareType.ST_Badge;
			Root.singletonRef.shareBadge();
		}
		if (GUI.Button(new Rect(726f, 321f, 48f, 48f), string.Empty, btnTwitterStyle))
		{
			Root.singletonRef.shareType = Root.ShareType.ST_Badge;
			Root.singletonRef.postToTwitter();
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Scaled counterpart of showUnlockPrompt800x480, with the share controls shifted right by
	/// about 27 design pixels.
	/// </summary>
	private void showUnlockPrompt854x480()
	{
		GUI.BeginGroup(new Rect(0f, 0f + yUnlockOffset, 854f * UICommon.wScreenScale, 480f * UICommon.hScreenScale));
		GUI.DrawTexture(new Rect(0f, 244f * UICommon.hScreenScale, 854f * UICommon.wScreenScale, 170f * UICommon.hScreenScale), UICommon.loadNormalTexture(bkgUnlockPrompt));
		GUI.DrawTexture(new Rect(0f, 318f * UICommon.hScreenScale, 854f * UICommon.wScreenScale, 40f * UICommon.hScreenScale), UICommon.loadTexture(txtUnlock));
		GUI.DrawTexture(rcBadgeText[unlockBadgeIndex], UICommon.loadTexture(txtBadge[unlockBadgeIndex]));
		GUI.DrawTexture(rcBadge[unlockBadgeIndex], UICommon.loadTexture(imgBadge[unlockBadgeIndex]));
		GUI.DrawTexture(new Rect(689f * UICommon.wScreenScale, 284f * UICommon.hScreenScale, 120f * UICommon.wScreenScale, 40f * UICommon.hScreenScale), UICommon.loadTexture(txtShareUnlock));
		if (GUI.Button(new Rect(694f * UICommon.wScreenScale, 321f * UICommon.hScreenScale, 48f * UICommon.wScreenScale, 48f * UICommon.hScreenScale), string.Empty, btnFacebookStyle))
		{
			Root.singletonRef.shareType = Root.ShareType.ST_Badge;
			Root.singletonRef.shareBadge();
		}
		if (GUI.Button(new Rect(753f * UICommon.wScreenScale, 321f * UICommon.hScreenScale, 48f * UICommon.wScreenScale, 48f * UICommon.hScreenScale), string.Empty, btnTwitterStyle))
		{
			Root.singletonRef.shareType = Root.ShareType.ST_Badge;
			Root.singletonRef.postToTwitter();
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Moves the prompt up by 300 scaled pixels per second, so from its starting offset it reaches
	/// rest in about one second; the clamp keeps it from overshooting above 0.
	/// </summary>
	private void showUnlockPrompt()
	{
		yUnlockOffset -= Time.deltaTime * 300f * UICommon.hScreenScale;
		if (yUnlockOffset < 0f)
		{
			yUnlockOffset = 0f;
		}
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			showUnlockPrompt800x480();
		}
		else
		{
			showUnlockPrompt854x480();
		}
	}

	/// <summary>
	/// Returns to the menu with hasPhoto still set, so the take button stays blocked until
	/// finishLoadingScreenshot runs.
	/// </summary>
	public void finishCaptureScreenshot()
	{
		hasPhoto = true;
		bShowNavMenu = true;
	}

	/// <summary>
	/// Switches Root to the screenshot page, re-enables the take button, and clears detectMarker so
	/// the search hint can return.
	/// </summary>
	public void finishLoadingScreenshot()
	{
		Root.singletonRef.pageName = Root.PageName.PN_Screenshot;
		resetTakeButton();
		detectMarker = false;
	}

	/// <summary>
	/// Alpha is computed before the time is advanced, so the first frame is transparent. The flash
	/// ramps up as t * 2 until 0.5 seconds, then follows 1 - t: 0.25 at 0.125 s, 0.5 at 0.5 s, 0.25
	/// at 0.75 s, and 0 or less from 1 second.
	/// </summary>
	private void showWhiteMask()
	{
		Color color = GUI.color;
		Color color2 = color;
		if (ellapseMaskTime < 0.5f)
		{
			color2.a = ellapseMaskTime * 2f;
		}
		else
		{
			color2.a = 1f - ellapseMaskTime / takePhotoTime;
		}
		ellapseMaskTime += Time.deltaTime;
		GUI.color = color2;
		// The mask covers the whole screen, using UICommon's screen size.
		GUI.DrawTexture(new Rect(0f, 0f, UICommon.screenWidth, UICommon.screenHeight), UICommon.loadNormalTexture(whiteMask));
		GUI.color = color;
	}

	/// <summary>
	/// Clears the photo lock and restores the pressed texture that the take button removed.
	/// </summary>
	private void resetTakeButton()
	{
		hasPhoto = false;
		btnTakeStyle.active.background = UICommon.loadTexture("AR/btnTakePhotoSel");
	}

	/// <summary>
	/// Restarting at 0 keeps the Twitter hint fully visible for about 4 seconds; it then fades out
	/// by 6 seconds.
	/// </summary>
	public void postToTwitterSussessfully()
	{
		txtShowTwitterShareTime = 0f;
	}

	/// <summary>
	/// Same timing as the Twitter hint, for the Facebook share hint.
	/// </summary>
	public void postToFacebookSussessfully()
	{
		txtShowShareTime = 0f;
	}

	/// <summary>
	/// The bar background fades at 0.25 per second and hits its 0.5 floor after 2 seconds; the take
	/// button fades at 0.05 per second and hits 0.8 after 4 seconds.
	/// </summary>
	public void Update()
	{
		aNavBackground -= Time.deltaTime * 0.25f;
		aStartButton -= Time.deltaTime * 0.05f;
		if (aNavBackground < 0.5f)
		{
			aNavBackground = 0.5f;
		}
		if (aStartButton < 0.8f)
		{
			aStartButton = 0.8f;
		}
	}

	/// <summary>
	/// Draws five indicator images while Root allows it: one centred in the area above a 100-pixel
	/// bottom band, and four offset by 300 horizontally and 100 vertically. On an 800x480 screen
	/// the centre one sits at (340.5, 134.5). Root's transparency flag picks which texture is used.
	/// </summary>
	private void showMarker13Indicator()
	{
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			if (!Root.singletonRef.canShowIndicator)
			{
				return;
			}
			if (!Root.singletonRef.canShowIndicatorTransparent)
			{
				// The term (Screen.height - 100 - 111) * 0.5 centres the 111-pixel image
				// vertically within the screen minus the bottom band.
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f, (Screen.height - 100f - 111f) * 0.5f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f - 300f, (Screen.height - 100f - 111f) * 0.5f - 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f + 300f, (Screen.height - 100f - 111f) * 0.5f - 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f - 300f, (Screen.height - 100f - 111f) * 0.5f + 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f + 300f, (Screen.height - 100f - 111f) * 0.5f + 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator"));
			}
			else
			{
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f, (Screen.height - 100f - 111f) * 0.5f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f - 300f, (Screen.height - 100f - 111f) * 0.5f - 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f + 300f, (Screen.height - 100f - 111f) * 0.5f - 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f - 300f, (Screen.height - 100f - 111f) * 0.5f + 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f) * 0.5f + 300f, (Screen.height - 100f - 111f) * 0.5f + 100f, 119f, 111f), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
			}
		}
		else
		{
			// The scaled branch reduces 100 + 111 to 211 and scales both the image size and the
			// 300/100 offsets.
			if (!Root.singletonRef.canShowIndicator)
			{
				return;
			}
			if (!Root.singletonRef.canShowIndicatorTransparent)
			{
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f - 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f - 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f + 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f - 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f - 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f + 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f + 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f + 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator"));
			}
			else
			{
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f - 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f - 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f + 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f - 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f - 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f + 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
				GUI.DrawTexture(new Rect((Screen.width - 119f * UICommon.wScreenScale) * 0.5f + 300f * UICommon.wScreenScale, (Screen.height - 211f * UICommon.hScreenScale) * 0.5f + 100f * UICommon.hScreenScale, 119f * UICommon.wScreenScale, 111f * UICommon.hScreenScale), (Texture2D)Resources.Load("ar_Action_Indicator_Transparent"));
			}
		}
	}
}
