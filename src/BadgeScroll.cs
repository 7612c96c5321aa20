/*
 * Shows thirteen tappable badge images across two horizontal pages of a scroll view, and draws a
 * lock overlay on each badge whose entry in Root.singletonRef.badgeStates is locked. Start loads a
 * normal and a tap texture for each badge and fills the position tables for the current device
 * layout. showScrollView draws from those tables on every GUI pass and writes the tapped badge
 * into Root. Update eases the horizontal scroll toward destOffset, which onNext and onPrev set to
 * the second or first page, and keeps currentPage rounded to the nearest page.
 */
using UnityEngine;

public class BadgeScroll : MyBaseScrollView {
	
	/// <summary>
	/// Hit and draw rectangles in scroll-content coordinates, indexed like btnBadgeStyle; entries 0
	/// to 7 sit on the first page and entries 8 to 12 are offset by pageWidth onto the second.
	/// </summary>
	public Rect[] badgeRect = new Rect[maxBadgeCount];
	
	/// <summary>
	/// Lock overlay rectangles, one per badge, drawn over the badge with the same index.
	/// </summary>
	Rect[] lockRect = new Rect[maxBadgeCount];
	
	public const int maxBadgeCount = 13;
	string lockImage;
	
	GUIStyle[] btnBadgeStyle = new GUIStyle[maxBadgeCount];
	
	/// <summary>
	/// Fixed pixel layout with no scaling. The second-page entries read pageWidth at the moment
	/// this runs, so pageWidth has to be set before Start is called.
	/// </summary>
	void Start800x480() {
		
		badgeRect[0] = new Rect(97f,85,134,140);
		badgeRect[1] = new Rect(269,88,123,138);
		badgeRect[2] = new Rect(425,90,120,136);
		badgeRect[3] = new Rect(589,66,127,159);
		badgeRect[4] = new Rect(81,253,156,135);
		badgeRect[5] = new Rect(257,240,135,148);
		badgeRect[6] = new Rect(433,233,115,158);
		badgeRect[7] = new Rect(587,241,126,146);
		badgeRect[8] = new Rect(pageWidth+167,103,123,118);
		badgeRect[9] = new Rect(pageWidth+300,88,179,132);
		badgeRect[10] = new Rect(pageWidth+508,87,159,133);
		badgeRect[11] = new Rect(pageWidth+214,228,165,143);
		badgeRect[12] = new Rect(pageWidth+455,230,142,143);
	
		lockRect[0] = new Rect(171,147,63,59);
		lockRect[1] = new Rect(334,147,63,59);
		lockRect[2] = new Rect(497,147,63,59);
		lockRect[3] = new Rect(660,147,64,59);
		lockRect[4] = new Rect(170,308,64,60);
		lockRect[5] = new Rect(333,308,64,60);
		lockRect[6] = new Rect(496,308,64,60);
		lockRect[7] = new Rect(659,308,64,60);
		lockRect[8] = new Rect(pageWidth+240,143,60,56);
		lockRect[9] = new Rect(pageWidth+407,143,60,56);
		lockRect[10] = new Rect(pageWidth+607,143,60,56);
		lockRect[11] = new Rect(pageWidth+321,307,60,56);
		lockRect[12] = new Rect(pageWidth+546,307,60,56);
	}
	
	/// <summary>
	/// Same layout as Start800x480, but every x is moved right by 27 (97 becomes 124) and every
	/// value is multiplied by the screen scale; the pageWidth offset itself is added unscaled.
	/// </summary>
	void Start854x480() {
		
		badgeRect[0] = new Rect(124f * UICommon.wScreenScale,   85 * UICommon.hScreenScale, 134 * UICommon.wScreenScale,140 * UICommon.hScreenScale);
		badgeRect[1] = new Rect(296f * UICommon.wScreenScale,   88 * UICommon.hScreenScale, 123 * UICommon.wScreenScale,138 * UICommon.hScreenScale);
		badgeRect[2] = new Rect(452f * UICommon.wScreenScale,   90 * UICommon.hScreenScale, 120 * UICommon.wScreenScale,136 * UICommon.hScreenScale);
		badgeRect[3] = new Rect(616f * UICommon.wScreenScale,   66 * UICommon.hScreenScale, 127 * UICommon.wScreenScale,159 * UICommon.hScreenScale);
		badgeRect[4] = new Rect(108f * UICommon.wScreenScale,  253 * UICommon.hScreenScale, 156 * UICommon.wScreenScale,135 * UICommon.hScreenScale);
		badgeRect[5] = new Rect(284f * UICommon.wScreenScale,  240 * UICommon.hScreenScale, 135 * UICommon.wScreenScale,148 * UICommon.hScreenScale);
		badgeRect[6] = new Rect(460f * UICommon.wScreenScale,  233 * UICommon.hScreenScale, 115 * UICommon.wScreenScale,158 * UICommon.hScreenScale);
		badgeRect[7] = new Rect(614f * UICommon.wScreenScale,  241 * UICommon.hScreenScale, 126 * UICommon.wScreenScale,146 * UICommon.hScreenScale);
		badgeRect[8] = new Rect(pageWidth+194f * UICommon.wScreenScale, 103 * UICommon.hScreenScale, 123 * UICommon.wScreenScale, 118 * UICommon.hScreenScale);
		badgeRect[9] = new Rect(pageWidth+327f * UICommon.wScreenScale, 88 * UICommon.hScreenScale, 179 * UICommon.wScreenScale, 132 * UICommon.hScreenScale);
		badgeRect[10] = new Rect(pageWidth+535f * UICommon.wScreenScale, 87 * UICommon.hScreenScale, 159 * UICommon.wScreenScale, 133 * UICommon.hScreenScale);
		badgeRect[11] = new Rect(pageWidth+241f * UICommon.wScreenScale, 228 * UICommon.hScreenScale, 165 * UICommon.wScreenScale, 143 * UICommon.hScreenScale);
		badgeRect[12] = new Rect(pageWidth+482f * UICommon.wScreenScale, 230 * UICommon.hScreenScale, 142 * UICommon.wScreenScale, 143 * UICommon.hScreenScale);
	
		lockRect[0] = new Rect( 198 * UICommon.wScreenScale, 147 * UICommon.hScreenScale,63 * UICommon.wScreenScale,59 * UICommon.hScreenScale);
		lockRect[1] = new Rect( 361 * UICommon.wScreenScale, 147 * UICommon.hScreenScale,63 * UICommon.wScreenScale,59 * UICommon.hScreenScale);
		lockRect[2] = new Rect( 524 * UICommon.wScreenScale, 147 * UICommon.hScreenScale,63 * UICommon.wScreenScale,59 * UICommon.hScreenScale);
		lockRect[3] = new Rect( 687 * UICommon.wScreenScale, 147 * UICommon.hScreenScale,64 * UICommon.wScreenScale,59 * UICommon.hScreenScale);
		lockRect[4] = new Rect( 197 * UICommon.wScreenScale, 308 * UICommon.hScreenScale,64 * UICommon.wScreenScale,60 * UICommon.hScreenScale);
		lockRect[5] = new Rect( 360 * UICommon.wScreenScale, 308 * UICommon.hScreenScale,64 * UICommon.wScreenScale,60 * UICommon.hScreenScale);
		lockRect[6] = new Rect( 523 * UICommon.wScreenScale, 308 * UICommon.hScreenScale,64 * UICommon.wScreenScale,60 * UICommon.hScreenScale);
		lockRect[7] = new Rect( 686 * UICommon.wScreenScale, 308 * UICommon.hScreenScale,64 * UICommon.wScreenScale,60 * UICommon.hScreenScale);
		lockRect[8] = new Rect( pageWidth+267 * UICommon.wScreenScale, 143 * UICommon.hScreenScale, 60 * UICommon.wScreenScale,56 * UICommon.hScreenScale);
		lockRect[9] = new Rect( pageWidth+434 * UICommon.wScreenScale, 143 * UICommon.hScreenScale, 60 * UICommon.wScreenScale,56 * UICommon.hScreenScale);
		lockRect[10] = new Rect(pageWidth+634 * UICommon.wScreenScale, 143 * UICommon.hScreenScale, 60 * UICommon.wScreenScale,56 * UICommon.hScreenScale);
		lockRect[11] = new Rect(pageWidth+348 * UICommon.wScreenScale, 307 * UICommon.hScreenScale, 60 * UICommon.wScreenScale,56 * UICommon.hScreenScale);
		lockRect[12] = new Rect(pageWidth+573 * UICommon.wScreenScale, 307 * UICommon.hScreenScale, 60 * UICommon.wScreenScale,56 * UICommon.hScreenScale);	
	}
	
	
	public void Start() {
		optionsSkin = (GUISkin)Resources.Load("Skins/horizontalScrollSkin");
		
		lockImage = "Badge/imgLock";
		for (int i = 0; i < maxBadgeCount; i++) {
			btnBadgeStyle[i] = new GUIStyle();
			// Texture names are one-based, so index 0 loads Badge 1 Normal and Badge 1 Tap.
			btnBadgeStyle[i].normal.background = UICommon.loadTexture("Badge/Badge " + (i+1) + " Normal");
			btnBadgeStyle[i].active.background = UICommon.loadTexture("Badge/Badge " + (i+1) + " Tap");
		}
		
		
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			Start800x480();
		} else { //854 x 480
			Start854x480();			
		}
	} //end start
	
	public override void showScrollView(int windowID) {
		
		// The skin is swapped only for the scroll view and restored at the end, so later GUI code
		// keeps its own skin.
		GUISkin saveSkin = GUI.skin;
		
		GUI.skin = optionsSkin;
		Rect contentRect = new Rect(0, 0, contentSize.x, contentSize.y);
		Rect visibleRect = new Rect(0, 0, windowRect.width, windowRect.height);
		scrollPosition = GUI.BeginScrollView(visibleRect, scrollPosition, contentRect, false, false);
		
		for (int i = 0; i < maxBadgeCount; i++) {
			// An immediate-mode button returns true on the pass where the tap is released; the
			// page change is only written into Root, not carried out here.
			if (GUI.Button(badgeRect[i],string.Empty, btnBadgeStyle[i])) {
				
				Root.singletonRef.isFromUIPage = true;
				Root.singletonRef.pageName = Root.PageName.PN_Badge;
				Root.singletonRef.selectedBadgeIndex = i;
				
				Root.singletonRef.playUISound("Audio/Click_Opt6");
			}
			// Drawn after the button so the lock sits on top of it; badgeStates needs at least
			// maxBadgeCount entries.
			if (Root.singletonRef.badgeStates[i].isLock) {
				GUI.DrawTexture(lockRect[i],UICommon.loadNormalTexture(lockImage));
			}
		}
		
		GUI.EndScrollView();
		
		GUI.skin = saveSkin;
	}
	
	public override void Update() {
		// In Update the velocity is only compared with zero, so any nonzero value marks an
		// auto-scroll in progress.
		if(scrollVelocity != Vector2.zero) {
			
			// Moves a fixed fraction of the remaining distance each frame: from 0 toward 800 at
			// speed 0.3, the position goes to 240, then 408, then 525.6.
			scrollPosition.x = scrollPosition.x + ( destOffset - scrollPosition.x ) * autoScrollSpeed;
			
			// Within one pixel of the target, the position snaps to it, the flag is cleared and
			// the speed drops back to 0.01.
			if(Mathf.Abs(scrollPosition.x - destOffset) < 1) {
				scrollVelocity = Vector2.zero;
				scrollPosition.x = destOffset;
				autoScrollSpeed = 0.01f;
				
			}
			// Rounds to the nearest page: at x 500 with pageWidth 800 the ratio is 0.625, so
			// truncation gives 0 and the fraction above 0.5 raises it to 1.
			currentPage = (int)(scrollPosition.x / pageWidth);
			
			if (((scrollPosition.x / pageWidth) - currentPage) > 0.5) {
				currentPage++;
			}
		}
	}
	

	/// <summary>
	/// There are only two targets, 0 and pageWidth, one for each page of badges.
	/// </summary>
	public void onNext() {
		autoScrollSpeed = 0.3f;
		scrollVelocity.x = -300;
		destOffset = pageWidth;
	}
	public void onPrev() {
		autoScrollSpeed = 0.3f;
		scrollVelocity.x = 300;
		destOffset = 0;
	}
	
	
}
