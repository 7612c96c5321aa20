/*
 * Hosts a four-page horizontal InstructionScroll under a title image, with a row of page dots and
 * a close button that returns to the settings page. Start sets the scroll view's size, paging and
 * pageWidth before calling its Start. reloadTextureAboutLanguage refreshes both this page's title
 * and the scroll view's images. OnGUI draws the background and then the layout for the device
 * type, and Update forwards to the scroll view so its easing runs each frame.
 */
using UnityEngine;

public class InstructionPage : ScriptableObject {
	
	
	string bkgTexture;
	string txtTitle;
	
	string imgDot;
	string imgDotSel;
	
	GUIStyle btnBackStyle;
	
	public InstructionScroll scrollView;
	
	public void Start() {
	
		bkgTexture = "Setting/bkgSetting";
		
		imgDot = "Mission/imgDot";
		imgDotSel = "Mission/imgDotSel";
		
		btnBackStyle = new GUIStyle();
		btnBackStyle.normal.background = UICommon.loadTexture("Instruction/btnInstructionClose");
		btnBackStyle.active.background = UICommon.loadTexture("Instruction/btnInstructionCloseSel");
		
		
		// This page calls the instance's Start, OnGUI and Update itself.
		scrollView = (InstructionScroll)ScriptableObject.CreateInstance(typeof(InstructionScroll));
		
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			scrollView.windowRect = new Rect(0,0,800, 400);
			scrollView.scrollRect = new Rect(0,0,800,400);
			scrollView.scrollPosition = new Vector2(0,0);
			// The content is four viewport widths wide, one width for each instruction image.
			scrollView.contentSize = new Vector2(800*4,400);
	
		} else { //854 x 480
			scrollView.windowRect = new Rect(0,0,UICommon.screenWidth,400 * UICommon.hScreenScale);
			scrollView.scrollRect = new Rect(0,0,UICommon.screenWidth,400 * UICommon.hScreenScale);
			scrollView.scrollPosition = new Vector2(0,0);
			scrollView.contentSize = new Vector2(UICommon.screenWidth*4,400 * UICommon.hScreenScale);
			
		}
		
		scrollView.isHorizontalScorll = true;
		scrollView.pageEnabled = true;
		scrollView.controlID = 1;
		scrollView.pageWidth = UICommon.screenWidth;
		scrollView.Start();
		
		// Must run after scrollView is created, since it forwards to
		// scrollView.reloadTextureAboutLanguage.
		reloadTextureAboutLanguage();
	}
	
	public void reloadTextureAboutLanguage(){
		
		txtTitle = "Instruction/txtInstructionTitle";
		
		scrollView.reloadTextureAboutLanguage();
	}
	
	void OnGUI800x480() {
		GUI.DrawTexture(new Rect(0,15,800,50), UICommon.loadTexture(txtTitle));
		
		
		scrollView.OnGUI();
		// Four dots 40 pixels apart, at x 335, 375, 415 and 455; the dot whose index equals
		// currentPage uses the selected image.
		for (int i = 0; i < 4; i++) {
			if (i == scrollView.currentPage) {
				GUI.DrawTexture( new Rect( 335 + 40 * i, 355, 15, 16 ), UICommon.loadNormalTexture(imgDotSel));
			} else {
				GUI.DrawTexture( new Rect( 335 + 40 * i, 355, 15, 16 ), UICommon.loadNormalTexture(imgDot));
			}
		}
		
		// While isFirstTimeReadInstruction is set no close button is drawn, so this page offers no
		// way back to settings.
		if (Root.singletonRef.isFirstTimeReadInstruction) {
			
		} else if (GUI.Button(new Rect(715,14,48,49),"",btnBackStyle)) {
			Root.singletonRef.pageName = Root.PageName.PN_Setting;
			Root.singletonRef.playUISound("Audio/Click_Opt7");
		}
	
	} //end OnGUI800x480
	
	void OnGUI854x480() {
		GUI.DrawTexture(new Rect(0,15 * UICommon.hScreenScale,854 * UICommon.wScreenScale,50 * UICommon.hScreenScale), UICommon.loadTexture(txtTitle));
		
		
		scrollView.OnGUI();
		for (int i = 0; i < 4; i++) {
			if (i == scrollView.currentPage) {
				// The 800-wide dot positions are moved right by 27 before scaling, so the first
				// dot starts at 361.
				GUI.DrawTexture( new Rect( (361 + 40 * i) * UICommon.wScreenScale, 355 * UICommon.hScreenScale, 15 * UICommon.wScreenScale, 16 * UICommon.hScreenScale ), UICommon.loadNormalTexture(imgDotSel));
			} else {
				GUI.DrawTexture( new Rect( (361 + 40 * i) * UICommon.wScreenScale, 355 * UICommon.hScreenScale, 15 * UICommon.wScreenScale,16 * UICommon.hScreenScale ), UICommon.loadNormalTexture(imgDot));
			}
		}
		
		if (Root.singletonRef.isFirstTimeReadInstruction) {
			
		} else if (GUI.Button(new Rect(742 * UICommon.wScreenScale ,14 * UICommon.hScreenScale,48  * UICommon.wScreenScale,49 * UICommon.hScreenScale),"",btnBackStyle)) {
			Root.singletonRef.pageName = Root.PageName.PN_Setting;
			Root.singletonRef.playUISound("Audio/Click_Opt7");
		}
		
	} //end OnGUI854x480
	
	
	public void OnGUI() {
		GUI.DrawTexture(new Rect(0,0,UICommon.screenWidth,UICommon.screenHeight),UICommon.loadNormalTexture(bkgTexture));
	
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			OnGUI800x480();
		} else {
			OnGUI854x480();
		}
	}
	
	public void Update(){
		scrollView.Update();
	}
}
