/*
 * Shows a two-page horizontal badge scroller with a title, a tap hint, next/previous arrows and a
 * hidden Debug button. Start configures a BadgeScroll whose content is two screen widths wide and
 * paged by one screen width; Update and OnGUI forward to it on every pass. The arrows appear only
 * when scrollPosition.x shows the scroller resting at one end, and they call onNext or onPrev. A
 * multi-touch release toggles canShowDebugButton, which reveals a button that switches Root's page
 * to PN_Debug.
 */
using UnityEngine;
using System;

public class MissionPage : ScriptableObject
{
		private String bkgTexture;
		private String txtTitle;
		private String txtTap;
		private GUIStyle btnBadgeStyle;
		private BadgeScroll scrollView;
		private GUIStyle btnPrevStyle;
		private GUIStyle btnNextStyle;
		public bool canShowDebugButton;
		
		public void Start()
		{
				bkgTexture = "Setting/bkgSetting";
				
				btnPrevStyle = new GUIStyle();
				btnPrevStyle.normal.background = UICommon.loadTexture("Mission/btnPrev");
				btnPrevStyle.active.background = UICommon.loadTexture("Mission/btnPrevSel");
				
				btnNextStyle = new GUIStyle();
				btnNextStyle.normal.background = UICommon.loadTexture("Mission/btnNext");
				btnNextStyle.active.background = UICommon.loadTexture("Mission/btnNextSel");
				
				btnBadgeStyle = new GUIStyle();
				btnBadgeStyle.normal.background = UICommon.loadTexture("Mission/btnBadge");
				btnBadgeStyle.active.background = UICommon.loadTexture("Mission/btnBadgeSel");
				
				// The content is twice the screen width and pageWidth is one screen, so paging
				// gives two pages, at x 0 and x screenWidth.
				scrollView = (BadgeScroll)ScriptableObject.CreateInstance(typeof(BadgeScroll));
				scrollView.windowRect = new Rect(0.0f, 0.0f, UICommon.screenWidth, 400.0f * UICommon.hScreenScale);
				scrollView.scrollRect = new Rect(0.0f, 0.0f, UICommon.screenWidth, 400.0f * UICommon.hScreenScale);
				scrollView.scrollPosition = new Vector2(0.0f, 0.0f);
				scrollView.contentSize = new Vector2(UICommon.screenWidth * 2, 400.0f * UICommon.hScreenScale);
				scrollView.isHorizontalScorll = true;
				scrollView.pageEnabled = true;
				scrollView.controlID = 3;
				scrollView.pageWidth = UICommon.screenWidth;
				scrollView.Start();
				
				reloadTextureAboutLanguage();
		}
		
		
		public void reloadTextureAboutLanguage()
		{
				txtTitle = UICommon.getFileName("Mission/txtMissionTitle");
				txtTap = UICommon.getFileName("Mission/txtTap");
		}
		
		
		public void Update()
		{
				scrollView.Update();

				// Flips the flag on a release of the primary mouse button while more than one
				// touch is down. Each such release toggles it again.
				if (Input.touchCount > 1 && Input.GetMouseButtonUp(0))
				{
						canShowDebugButton = ! canShowDebugButton;
				}
		}
		
		
		void OnGUI800x480()
		{
				GUI.DrawTexture(new Rect(0, 15, 800, 50), UICommon.loadTextureInterface(txtTitle));
				GUI.DrawTexture(new Rect(0, 53, 800, 30), UICommon.loadTextureInterface(txtTap));
		
				// Next shows only near the first page (x under 10).
				if (scrollView.scrollPosition.x < 10.0f)
				{
						if (GUI.Button(new Rect(720.0f, 162.0f, 75.0f, 77.0f), string.Empty, btnNextStyle))
						{
								scrollView.onNext();
						}
				}
			
				// Prev shows only near the second page. On an 800-wide window this needs x above
				// 790.
				if (scrollView.scrollPosition.x > scrollView.windowRect.width - 10)
				{
						if (GUI.Button(new Rect(27.0f, 161.0f, 76.0f, 78.0f), string.Empty, btnPrevStyle))
						{
								scrollView.onPrev();
						}
				}
		}
		
		
		void OnGUI854x480()
		{
				GUI.DrawTexture(new Rect(0.0f, 14.0f * UICommon.hScreenScale, 854.0f * UICommon.wScreenScale, 50.0f * UICommon.hScreenScale), UICommon.loadTextureInterface(txtTitle));
				GUI.DrawTexture(new Rect(0.0f, 53.0f * UICommon.hScreenScale, 854.0f * UICommon.wScreenScale, 30.0f * UICommon.hScreenScale), UICommon.loadTextureInterface(txtTap));
			
				if (scrollView.scrollPosition.x < 10.0f)
				{
						if (GUI.Button(new Rect(770.0f * UICommon.wScreenScale, 162.0f * UICommon.hScreenScale,
			                                 75.0f * UICommon.wScreenScale, 77.0f * UICommon.hScreenScale), string.Empty, btnNextStyle))
						{
								scrollView.onNext();
						}
				}
			
				if (scrollView.scrollPosition.x > scrollView.windowRect.width - 10)
				{
						if (GUI.Button(new Rect(27.0f * UICommon.wScreenScale, 161.0f * UICommon.hScreenScale, 
								76.0f * UICommon.wScreenScale, 78.0f * UICommon.hScreenScale), string.Empty, btnPrevStyle))
						{
								scrollView.onPrev();
						}
				}
		}
		
		
		public void OnGUI()
		{
				GUI.DrawTexture(new Rect(0.0f, 0.0f, UICommon.screenWidth, UICommon.screenHeight), 
			                UICommon.loadNormalTexture(bkgTexture));
		
				if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
				{
						OnGUI800x480();	
				}
				else
				{
						OnGUI854x480();	
				}
						
				// The scroller draws after the title and arrows, so it paints over them where they
				// overlap.
				scrollView.OnGUI();	

				// A top-left button, drawn only while the debug flag is on.
				if (canShowDebugButton && GUI.Button(new Rect(0, 0, 100, 50), "Debug"))
				{
						Root.singletonRef.pageName = Root.PageName.PN_Debug;
				}
		}
}
