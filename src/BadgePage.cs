/*
 * Draws a badge detail page with Unity's immediate-mode GUI for the badge selected in Root. It
 * shows the marker picture, badge picture, name and description, then either a lock icon or the
 * share controls, plus a back button. Start fills the resource paths and rectangles, choosing a
 * fixed 800x480 layout or one scaled by UICommon's factors, and calls reloadTextureAboutLanguage
 * for the text pictures, so it must run before OnGUI reads those arrays. OnGUI and Update branch
 * on UICommon.deviceType and currentLanguageIndex and index every array with
 * Root.singletonRef.selectedBadgeIndex, which must stay within 0 to 12. Two timers fade the share
 * hints: they are reset by the two post callbacks and advanced during OnGUI.
 */
using UnityEngine;

public class BadgePage : ScriptableObject
{
	/// <summary>
	/// Size of every per-badge array. Indexes run 0 to 12, while paths are built with i + 1, so
	/// resource names are numbered 1 to 13.
	/// </summary>
	public const int maxBadgeCount = 13;
	
	private string bkgTexture;
	private string imgLock;
    private string txtShare;
    private string txtShareHint;
    private string txtShareTwitterHint;
    private string imgMarker6Logo;
	
	/// <summary>
	/// These arrays hold resource paths, not textures; the draw methods pass them to UICommon's
	/// load calls on each GUI pass.
	/// </summary>
	private string[] txtDiscription = new string[maxBadgeCount];
	private string[] imgBadgeUnlock = new string[maxBadgeCount];
	private string[] txtBadge = new string[maxBadgeCount];
	
	private string[] imgMarker = new string[maxBadgeCount];
	
	
	/// <summary>
	/// Filled by Start800x480 or Start854x480, one rectangle per badge, and indexed by the selected
	/// badge when drawing.
	/// </summary>
	private Rect[] rcBadge = new Rect[maxBadgeCount];
	
	private Rect[] rcDiscription = new Rect[maxBadgeCount];
	private Rect[] rcBadgeText = new Rect[maxBadgeCount];
	
    /// <summary>
    /// Seconds since the matching share callback reset this timer. Starting at 10 keeps the hint
    /// hidden until the first reset, because the alpha becomes 3 - 10 * 0.5 = -2.
    /// </summary>
    float txtShowShareTime = 10.0f;
    float txtShowTwitterShareTime = 10.0f;
	
	private GUIStyle btnReplayStyle;
    private GUIStyle btnTwitterStyle;
    private GUIStyle btnFacebookStyle;
    private GUIStyle btnBackStyle;
	
	private GUIStyle btnMarker6Style1;
	private GUIStyle btnMarker6Style2;
	
	
	public int badgeIndex;
	public bool isLocked = true;
	
	
	/// <summary>
	/// Layout for DT_800x480 in literal screen coordinates, with no scale factor applied to the
	/// badge rectangles.
	/// </summary>
	void Start800x480()
	{
		//Badge 1
		rcBadge[0] = new Rect(271f, 33f, 170f, 200f);

		
		//Badge 2
		rcBadge[1] = new Rect(269f, 43f, 177f, 191f);

		
		//Badge 3
		rcBadge[2] = new Rect(259f, 42f, 167f, 192f);
		
		
		
		//Badge 4
		rcBadge[3] = new Rect(267f, 2f, 171f, 232f);

		//Badge 5
		rcBadge[4] = new Rect(247f, 39f, 198f, 195f);

		//Badge 6
		rcBadge[5] = new Rect(305f, 12f, 190f, 222f);
		
		
		//Badge 7
		rcBadge[6] = new Rect(333f, 4f, 155f, 251f);

		
		//Badge 8
		rcBadge[7] = new Rect(326f, 22f, 165f, 212f);
		

		
		//Badge 9
		rcBadge[8] = new Rect(244f, 27f, 205f, 207f);
		
		
		//Badge 10
		rcBadge[9] = new Rect(240f, 49f, 263f, 180f);

		//Badge 11
		rcBadge[10] = new Rect(225f, 36f, 235f, 198f);
		
		
		//Badge 12
		rcBadge[11] = new Rect(226f, 32f, 243f, 189f);
		
		//Badge 13
		rcBadge[12] = new Rect(277f, 40f, 183f, 189f);
		

		
		// The name and description rows are the same for every badge: full width, with the name at
		// y 233 and the description just below at y 261.
		for(int i=0; i < maxBadgeCount; ++i)
		{
			rcBadgeText[i] = new Rect(0f, 233f, 800f, 50f);
			rcDiscription[i] = new Rect(0f, 261f, 800f, 100f);
		}
		
	}
	
	/// <summary>
	/// Same page for other device types, written in 854-wide coordinates where each x and width is
	/// multiplied by UICommon.wScreenScale and each y and height by hScreenScale.
	/// </summary>
	void Start854x480()
	{
		//Badge 1
		rcBadge[0] = new Rect(289f * UICommon.wScreenScale, 34f * UICommon.hScreenScale, 167f * UICommon.wScreenScale, 195f * UICommon.hScreenScale);

		
		//Badge 2
		rcBadge[1] = new Rect(296 * UICommon.wScreenScale, 43f * UICommon.hScreenScale, 177f * UICommon.wScreenScale, 191f * UICommon.hScreenScale);

		
		//Badge 3
		rcBadge[2] = new Rect(286f * UICommon.wScreenScale, 42f * UICommon.hScreenScale, 167f * UICommon.wScreenScale, 192f * UICommon.hScreenScale);
		
		
		
		//Badge 4
		rcBadge[3] = new Rect(294f * UICommon.wScreenScale, 2f * UICommon.hScreenScale, 171f * UICommon.wScreenScale, 232f * UICommon.hScreenScale);

		//Badge 5
		rcBadge[4] = new Rect(274f * UICommon.wScreenScale, 39f * UICommon.hScreenScale, 198f * UICommon.wScreenScale, 195f * UICommon.hScreenScale);

		//Badge 6
		rcBadge[5] = new Rect(335f * UICommon.wScreenScale, 13f * UICommon.hScreenScale, 190f * UICommon.wScreenScale, 221f * UICommon.hScreenScale);
		
		
		//Badge 7
		rcBadge[6] = new Rect(360f * UICommon.wScreenScale, 4f * UICommon.hScreenScale, 155f * UICommon.wScreenScale, 251f * UICommon.hScreenScale);
		

		//Badge 8
		rcBadge[7] = new Rect(334f * UICommon.wScreenScale, 22f * UICommon.hScreenScale, 165f * UICommon.wScreenScale, 212f * UICommon.hScreenScale);
		

		
		//Badge 9
		rcBadge[8] = new Rect(271f * UICommon.wScreenScale, 27f * UICommon.hScreenScale, 205f * UICommon.wScreenScale, 207f * UICommon.hScreenScale);
		
		
		//Badge 10
		rcBadge[9] = new Rect(267f * UICommon.wScreenScale, 49f * UICommon.hScreenScale, 263f * UICommon.wScreenScale, 180f * UICommon.hScreenScale);

		//Badge 11
		rcBadge[10] = new Rect(252f * UICommon.wScreenScale, 36f * UICommon.hScreenScale, 235f * UICommon.wScreenScale, 198f * UICommon.hScreenScale);
		
		
		//Badge 12
		rcBadge[11] = new Rect(253f * UICommon.wScreenScale, 32f * UICommon.hScreenScale, 243f * UICommon.wScreenScale, 189f * UICommon.hScreenScale);
		
		//Badge 13
		rcBadge[12] = new Rect(304f * UICommon.wScreenScale, 40f * UICommon.hScreenScale, 183f * UICommon.wScreenScale, 189f * UICommon.hScreenScale);
		

		
		for(int i=0; i < maxBadgeCount; ++i)
		{
			rcBadgeText[i] = new Rect(0f, 233f * UICommon.hScreenScale, 854f * UICommon.wScreenScale, 50f * UICommon.hScreenScale);
			rcDiscription[i] = new Rect(0f, 261f * UICommon.hScreenScale, 854f * UICommon.wScreenScale, 100f * UICommon.hScreenScale);
		}
		
	}
	
	/// <summary>
	/// Order matters: the path loops and layout run first, and reloadTextureAboutLanguage runs
	/// last, so its language choice for imgMarker[5] replaces the value the loop wrote.
	/// </summary>
	public void Start()
    {

		bkgTexture = "Setting/bkgSetting";
		
		
		for(int i =0; i < maxBadgeCount; i++)
		{
			// Badge numbers in file names are one-based; for example i = 0 gives
			// "Badge/LockUnlock/Badge 1" before getFileName is applied.
			imgBadgeUnlock[i] = UICommon.getFileName("Badge/LockUnlock/Badge " + (i + 1));
			imgMarker[i] = UICommon.getFileName("Badge/LockUnlock/Group " + (i + 1));
		}
		
		
		
		// Only DT_800x480 gets the fixed layout; any other device type falls through to the scaled
		// 854x480 layout.
		if(UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			Start800x480();
		}
		else
		{
			Start854x480();
		}
		
		imgMarker6Logo = "Badge/LockUnlock/Logos for Badge 6a";
		
		
		imgLock = "Badge/LockUnlock/imgLock";
		
		btnReplayStyle = new GUIStyle();
        btnReplayStyle.normal.background = UICommon.loadTexture("Badge/btnReplay");
        btnReplayStyle.active.background = UICommon.loadTexture("Badge/btnReplaySel");
		
		btnTwitterStyle = new GUIStyle();
        btnTwitterStyle.normal.background = UICommon.loadTexture("AR/btnTwitter");
        btnTwitterStyle.active.background = UICommon.loadTexture("AR/btnTwitterSel");
		
		btnFacebookStyle = new GUIStyle();
        btnFacebookStyle.normal.background = UICommon.loadTexture("AR/btnFacebook");
        btnFacebookStyle.active.background = UICommon.loadTexture("AR/btnFacebookSel");
		
		btnBackStyle = new GUIStyle();
        btnBackStyle.normal.background = UICommon.loadTexture("Language/btnLanguageBack");
        btnBackStyle.active.background = UICommon.loadTexture("Language/btnLanguageBackSel");
		
		
		// The normal and active states share one texture, so these two buttons show no pressed
		// look.
		btnMarker6Style1 = new GUIStyle();
        btnMarker6Style1.normal.background = UICommon.loadTexture("Badge/btnMarker6_1");
        btnMarker6Style1.active.background = UICommon.loadTexture("Badge/btnMarker6_1");
		
		btnMarker6Style2 = new GUIStyle();
        btnMarker6Style2.normal.background = UICommon.loadTexture("Badge/btnMarker6_2");
        btnMarker6Style2.active.background = UICommon.loadTexture("Badge/btnMarker6_2");
		
		
		reloadTextureAboutLanguage();
	}
	
	/// <summary>
	/// Can be called again after a language switch. It rebuilds the description and name paths and
	/// imgMarker[5], and leaves the rectangles and button styles as they are.
	/// </summary>
	public void reloadTextureAboutLanguage()
	{
		
		for(int i = 0; i < maxBadgeCount; i++)
		{
			txtDiscription[i] = UICommon.getFileName("Badge/txt"+(i + 1));
			txtBadge[i] = UICommon.getFileName("Badge/LockUnlock/badgeName" + (i + 1));
		}
		
		// Marker 6 is the one marker that follows the language: English uses "Group 6", and every
		// other language uses "Group 6b".
		if(UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
		{
			imgMarker[5] = UICommon.getFileName("Badge/LockUnlock/Group 6");
		}
		else
		{
			imgMarker[5] = UICommon.getFileName("Badge/LockUnlock/Group 6b");
		}
		
		
        txtShare = "Badge/txtShareTitle";

        txtShareHint = "AR/txtShareHint";
        txtShareTwitterHint = "AR/txtShareTwitterHint";
	}
	
	/// <summary>
	/// Drawing for DT_800x480. Most rectangles are literal, but the marker rectangles keep a
	/// literal x of 420 while scaling y, width and height.
	/// </summary>
	void OnGUI800x480()
	{
		// The marker picture is chosen by the first matching case. Index 7 in English draws no
		// marker at all. Other cases swap in a picture for one language, and anything
		// unmatched uses the imgMarker entry for the selected badge.
		if (Root.singletonRef.selectedBadgeIndex == 7 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
		{
		}
		//Badge 13
		else if (Root.singletonRef.selectedBadgeIndex == 12 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(420f, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 118f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 13_English"));
		}
		//Badge 9
		else if (Root.singletonRef.selectedBadgeIndex == 8 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(420f, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 9b"));
		}
		//Badge 6
		else if (Root.singletonRef.selectedBadgeIndex == 5 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(420f, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 6b"));
		}
		//default
		else
		{
			GUI.DrawTexture(new Rect(420f, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture(imgMarker[Root.singletonRef.selectedBadgeIndex]));
		}
		
		// The badge picture is drawn after the marker, so it lands on top wherever the two
		// overlap.
		GUI.DrawTexture(rcBadge[Root.singletonRef.selectedBadgeIndex], UICommon.loadNormalTexture(imgBadgeUnlock[Root.singletonRef.selectedBadgeIndex]));
		
		
			
		// The logo picture is shown for both badge 6 and badge 7 (indexes 5 and 6), and only in
		// English.
		if (Root.singletonRef.selectedBadgeIndex == 5 || Root.singletonRef.selectedBadgeIndex == 6)
		{
			if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
			{
				GUI.DrawTexture(new Rect(120f, 57f, 199f, 137f), UICommon.loadTexture(imgMarker6Logo));
			}
		}
		
		
		// Only badge index 5 in English gets these two link buttons. They sit in the same band
		// that Update watches, which is why Update skips index 5 in English.
		if (Root.singletonRef.selectedBadgeIndex == 5)
		{
			
			if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
			{
				if( GUI.Button( new Rect(150f, 304f, 485f, 31f), string.Empty, btnMarker6Style1))
				{
					Root.singletonRef.playUISound("Audio/Click_Opt6");
					
					Application.OpenURL("http://www.sponsor-one.example/promo/movie");
				}
				
				if( GUI.Button( new Rect(140f, 334f, 506f, 33f), string.Empty, btnMarker6Style2))
				{
					Root.singletonRef.playUISound("Audio/Click_Opt6");
					
					Application.OpenURL("http://www.sponsor-two.example/promo/movie");
				}
			}
			
		}
		

		// The name picture is loaded through loadTextureInterface, while the pictures above use
		// loadNormalTexture or loadTexture.
		GUI.DrawTexture(rcBadgeText[Root.singletonRef.selectedBadgeIndex],  UICommon.loadTextureInterface(txtBadge[Root.singletonRef.selectedBadgeIndex]));
		
		// For badges past index 7, when the language is not English, the description from index 3
		// is drawn in place of the badge's own description, together with its rect.
		if(Root.singletonRef.selectedBadgeIndex > 7 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(rcDiscription[3],  UICommon.loadTextureInterface(txtDiscription[3]));
		}
		else
		{
			GUI.DrawTexture(rcDiscription[Root.singletonRef.selectedBadgeIndex],  UICommon.loadTextureInterface(txtDiscription[Root.singletonRef.selectedBadgeIndex]));
		}
		
		

		
		// The lock state comes from Root.badgeStates for the selected index. A locked badge shows
		// only the lock icon; an unlocked one gets the share title, both share buttons and the
		// fading hints.
		if(Root.singletonRef.badgeStates[Root.singletonRef.selectedBadgeIndex].isLock == true)
		{
			GUI.DrawTexture(new Rect(378f, 117f, 95f, 89f), UICommon.loadNormalTexture(imgLock));
		}
		else
		{
            GUI.DrawTexture(new Rect(661f, 284f, 120f, 40f), UICommon.loadTexture(txtShare));

            if (GUI.Button(new Rect(667f, 321f, 48f, 48f), string.Empty, btnFacebookStyle))
            {
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                // Each share button stores ST_Badge on Root before starting the share, so Root's
                // share type names this page when the call runs.
                Root.singletonRef.shareType = Root.ShareType.ST_Badge;
					
				Root.singletonRef.shareBadge();
            }
				
			if(GUI.Button(new Rect(726f, 321f, 48f, 48f), string.Empty, btnTwitterStyle))
            {
                Root.singletonRef.playUISound("Audio/Click_Opt6");
				
				Root.singletonRef.shareType = Root.ShareType.ST_Badge;
				
				Root.singletonRef.postToTwitter();
            }
            // The original GUI color is saved so that the fade alpha applies only to the two hint
            // pictures; it is restored after them.
            Color oColor = GUI.color;
            Color txtColor = oColor;
            // Fade rule: while the timer is at most 3, the alpha is left as it was; after that it
            // is 3 - t * 0.5, so t = 4 gives 1, t = 5 gives 0.5, and t = 6 or more gives 0 or
            // less.
            if (txtShowShareTime > 3f)
            {
                txtColor.a = 3f - txtShowShareTime * 0.5f;
            }
            GUI.color = txtColor;
            GUI.DrawTexture(new Rect(231f, 339f, 342f, 35f), UICommon.loadTexture(txtShareHint));
            txtColor = oColor;
            if (txtShowTwitterShareTime > 3f)
            {
                txtColor.a = 3f - txtShowTwitterShareTime * 0.5f;
            }
            GUI.color = txtColor;
            GUI.DrawTexture( new Rect(245f, 339f, 314f, 35f), UICommon.loadTexture(txtShareTwitterHint));
            GUI.color = oColor;
            // Both timers advance only while an unlocked badge is shown, by Time.deltaTime on each
            // OnGUI call, and Unity can call OnGUI more than once per frame.
            txtShowShareTime += Time.deltaTime;
            txtShowTwitterShareTime += Time.deltaTime;
		}
		
		// The back button sets Root's page name to PN_Mission; the sound plays after the page
		// switch is requested.
		if(GUI.Button(new Rect(30f, 13f, 68f, 49f), string.Empty, btnBackStyle))
        {
            Root.singletonRef.pageName = Root.PageName.PN_Mission;
			
			
			Root.singletonRef.playUISound("Audio/Click_Opt7");
        }
	}
	
	
	
	/// <summary>
	/// Scaled counterpart of OnGUI800x480 with the same order of drawing and the same badge and
	/// language cases. Changes to either method need to be mirrored in the other.
	/// </summary>
	void OnGUI854x480()
	{

		// Same first-match marker choice as the 800x480 path: index 7 in English draws nothing,
		// and the other listed cases swap in fixed pictures.
		if (Root.singletonRef.selectedBadgeIndex == 7 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
		{
		}
		//Badge 13
		else if (Root.singletonRef.selectedBadgeIndex == 12 && UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(447f * UICommon.wScreenScale, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 118f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 13_English"));
		}
		//Badge 9
		else if (Root.singletonRef.selectedBadgeIndex == 8 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(447f * UICommon.wScreenScale, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 9b"));
		}
		//Badge 6
		else if (Root.singletonRef.selectedBadgeIndex == 5 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(new Rect(447f * UICommon.wScreenScale, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture("Badge/LockUnlock/Group 6b"));
		}
		//default
		else
		{
			GUI.DrawTexture(new Rect(447f * UICommon.wScreenScale, 30f * UICommon.hScreenScale, 182f * UICommon.wScreenScale, 183f * UICommon.hScreenScale), UICommon.loadNormalTexture(imgMarker[Root.singletonRef.selectedBadgeIndex]));
		}
		
		GUI.DrawTexture(rcBadge[Root.singletonRef.selectedBadgeIndex], UICommon.loadNormalTexture(imgBadgeUnlock[Root.singletonRef.selectedBadgeIndex]));
		
		
			
		if (Root.singletonRef.selectedBadgeIndex == 5 || Root.singletonRef.selectedBadgeIndex == 6)
		{
			if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
			{
				GUI.DrawTexture(new Rect(147f * UICommon.wScreenScale, 57f * UICommon.hScreenScale, 199f * UICommon.wScreenScale, 137f * UICommon.hScreenScale), UICommon.loadTexture(imgMarker6Logo));
			}
		}
		
		
		if (Root.singletonRef.selectedBadgeIndex == 5)
		{
			
			if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
			{
				if( GUI.Button( new Rect(177f * UICommon.wScreenScale, 306f * UICommon.hScreenScale, 485f * UICommon.wScreenScale, 28f * UICommon.hScreenScale), string.Empty, btnMarker6Style1))
				{
					Root.singletonRef.playUISound("Audio/Click_Opt6");
					
					Application.OpenURL("http://www.sponsor-one.example/promo/movie");
				}
				
				if( GUI.Button( new Rect(167f * UICommon.wScreenScale, 336f * UICommon.hScreenScale, 506f * UICommon.wScreenScale, 31f * UICommon.hScreenScale), string.Empty, btnMarker6Style2))
				{
					Root.singletonRef.playUISound("Audio/Click_Opt6");
					
					Application.OpenURL("http://www.sponsor-two.example/promo/movie");
				}
			}
			
		}
		

		GUI.DrawTexture(rcBadgeText[Root.singletonRef.selectedBadgeIndex],  UICommon.loadTextureInterface(txtBadge[Root.singletonRef.selectedBadgeIndex]));
		
		// For non-English badges past index 7, the description of index 3 is used here too,
		// matching the 800x480 path.
		if(Root.singletonRef.selectedBadgeIndex > 7 && UICommon.currentLanguageIndex != UICommon.Language_Type.LT_English)
		{
			GUI.DrawTexture(rcDiscription[3],  UICommon.loadTextureInterface(txtDiscription[3]));
		}
		else
		{
			GUI.DrawTexture(rcDiscription[Root.singletonRef.selectedBadgeIndex],  UICommon.loadTextureInterface(txtDiscription[Root.singletonRef.selectedBadgeIndex]));
		}
		
		

		
		if(Root.singletonRef.badgeStates[Root.singletonRef.selectedBadgeIndex].isLock == true)
		{
			GUI.DrawTexture(new Rect(405f * UICommon.wScreenScale, 117f * UICommon.hScreenScale, 95f * UICommon.wScreenScale, 89f * UICommon.hScreenScale), UICommon.loadNormalTexture(imgLock));
		}
		else
		{
			
            GUI.DrawTexture(new Rect(689f * UICommon.wScreenScale, 284f * UICommon.hScreenScale, 120f * UICommon.wScreenScale, 40f * UICommon.hScreenScale), UICommon.loadTexture(txtShare));

            if (GUI.Button(new Rect(694f * UICommon.wScreenScale, 321f * UICommon.hScreenScale, 48f * UICommon.wScreenScale, 48f * UICommon.hScreenScale), string.Empty, btnFacebookStyle))
            {
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                Root.singletonRef.shareType = Root.ShareType.ST_Badge;
					
				Root.singletonRef.shareBadge();
            }
				
			if(GUI.Button(new Rect(753f * UICommon.wScreenScale, 321f * UICommon.hScreenScale, 48f * UICommon.wScreenScale, 48f * UICommon.hScreenScale), string.Empty, btnTwitterStyle))
            {
                Root.singletonRef.playUISound("Audio/Click_Opt6");
				
				Root.singletonRef.shareType = Root.ShareType.ST_Badge;
				
				Root.singletonRef.postToTwitter();
            }
            Color oColor = GUI.color;
            Color txtColor = oColor;
            // Same fade formula as the 800x480 path, worked on the same timers, so both layouts
            // fade in step.
            if (txtShowShareTime > 3f)
            {
                txtColor.a = 3f - txtShowShareTime * 0.5f;
            }
            GUI.color = txtColor;
			GUI.DrawTexture(new Rect(258f * UICommon.wScreenScale, 339f * UICommon.hScreenScale, 342f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtShareHint));
            txtColor = oColor;
            if (txtShowTwitterShareTime > 3f)
            {
                txtColor.a = 3f - txtShowTwitterShareTime * 0.5f;
            }
            GUI.color = txtColor;
			GUI.DrawTexture( new Rect(272f * UICommon.wScreenScale, 339f * UICommon.hScreenScale, 314f * UICommon.wScreenScale, 35f * UICommon.hScreenScale), UICommon.loadTexture(txtShareTwitterHint));
            GUI.color = oColor;


            // Advanced once per OnGUI call, only while the unlocked branch is drawn.
            txtShowShareTime += Time.deltaTime;
            txtShowTwitterShareTime += Time.deltaTime;
		}
		

		if(GUI.Button(new Rect(57f * UICommon.wScreenScale, 13f * UICommon.hScreenScale, 68f * UICommon.wScreenScale, 49f * UICommon.hScreenScale), string.Empty, btnBackStyle))
        {
            Root.singletonRef.pageName = Root.PageName.PN_Mission;
			
			
			Root.singletonRef.playUISound("Audio/Click_Opt7");
        }
	}
	
	/// <summary>
	/// Entry point for the page's GUI. The full-screen background is drawn first so that everything
	/// the layout methods draw lands on top of it.
	/// </summary>
	public void  OnGUI ()
    {
		GUI.DrawTexture(new Rect(0f , 0f , UICommon.screenWidth , UICommon.screenHeight) , UICommon.loadNormalTexture( bkgTexture));
		
		if(UICommon.deviceType == UICommon.Device_Type.DT_800x480)
		{
			OnGUI800x480();
		}
		else
		{
			OnGUI854x480();
		}
		
        
	}
	
    /// <summary>
    /// Resetting the timer to 0 restarts the Twitter hint: it keeps the current alpha for 3
    /// seconds, then fades out by t = 6.
    /// </summary>
    public void postToTwitterSussessfully()
    {
        txtShowTwitterShareTime = 0;
    }

    /// <summary>
    /// Same restart for the Facebook hint, through txtShowShareTime.
    /// </summary>
    public void postToFacebookSussessfully()
    {
        txtShowShareTime = 0;
    }
	
	/// <summary>
	/// Handles a left click in a horizontal band near the bottom of the page. It is checked in
	/// Update with raw mouse coordinates, separately from the GUI buttons.
	/// </summary>
	public void  Update ()
	{

		if(Input.GetMouseButtonDown(0))
		{
			bool sendMouseEvent = false;
			if(UICommon.deviceType == UICommon.Device_Type.DT_800x480)
			{
				if(Input.mousePosition.x > 100f )
				{
					if(Input.mousePosition.x < 700f )
					{
						// Input.mousePosition counts y from the bottom of the screen, so
						// Screen.height - y turns it into a top-origin y. The click must fall
						// between 300 and 340 from the top.
						if(Screen.height - Input.mousePosition.y > 300f )
						{
							if(Screen.height - Input.mousePosition.y < 340f )
							{
								sendMouseEvent = true;
							}
						}
					}
				}
			}
			else
			{
				// In the scaled layout, the same 100-700 by 300-340 band is multiplied by the
				// width and height factors; for example, a width factor of 1.5 moves the left edge
				// to 150.
				if(Input.mousePosition.x > 100f * UICommon.wScreenScale)
				{
					if(Input.mousePosition.x < 700f * UICommon.wScreenScale)
					{
						if(Screen.height - Input.mousePosition.y > 300f * UICommon.hScreenScale)
						{
							if(Screen.height - Input.mousePosition.y < 340f * UICommon.hScreenScale)
							{
								sendMouseEvent = true;
							}
						}
					}
				}
			}
			
			if(sendMouseEvent == true)
			{
				// In English, badge index 5 opens no link here, because its own two buttons cover
				// that band. Every other language opens one fixed link for all badges.
				if(UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
				{
					if(Root.singletonRef.selectedBadgeIndex != 5)
					{
						Application.OpenURL( "http://www.film-site.example");
					}
				}
				else
				{
					Application.OpenURL( "http://www.film-site-intl.example/ar");
				}
			}
		}
		
	}


}
