/*
 * Draws the settings screen with immediate-mode GUI: a full-screen background, title and label
 * images, instruction and language buttons, a sound on/off pair, and English-only terms and
 * privacy link buttons. Start builds the styles and then calls reloadTextureAboutLanguage, which
 * fills every language-dependent texture; calling it again refreshes the page after a language
 * change. OnGUI picks a fixed 800x480 layout or a scaled one for other devices. Both layouts write
 * the same Root state: pageName for the language page and isSoundOn for sound.
 */
using UnityEngine;

public class SettingPage : ScriptableObject
{
	/// <summary>
	/// Holds a file name, not a texture. OnGUI passes it to loadNormalTexture on every frame.
	/// </summary>
	string bkgTexture;
	
	string txtHow;
	string txtTitle;
	string txtLanguage;
	string txtAudio;
	
	GUIStyle btnInstructionStyle;
	GUIStyle btnLanguageStyle;
	
	GUIStyle btnSoundOnStyle;
	GUIStyle btnSoundOffStyle;
	
	/// <summary>
	/// btnPP and btnTOU use the same image for normal and active, so they show no pressed look.
	/// They are loaded once in Start and are not refreshed by reloadTextureAboutLanguage.
	/// </summary>
	GUIStyle btnPP;
	GUIStyle btnTOU;
	
	string imgPP;
	
	/// <summary>
	/// Must run before reloadTextureAboutLanguage, which writes into the styles created here.
	/// </summary>
	public void Start ()
	{
		bkgTexture=UICommon.getFileName("Setting/bkgSetting");
		
		imgPP=UICommon.getFileName("Setting/imgPP");
		
		btnPP=new GUIStyle();
		btnPP.normal.background=UICommon.loadTexture("Setting/btnPP");
		btnPP.active.background=UICommon.loadTexture("Setting/btnPP");
		btnTOU=new GUIStyle();
		btnTOU.normal.background=UICommon.loadTexture("Setting/btnTOU");
		btnTOU.active.background=UICommon.loadTexture("Setting/btnTOU");
		
		btnInstructionStyle=new GUIStyle();
		
		btnLanguageStyle=new GUIStyle();
		
		btnSoundOnStyle=new GUIStyle();
		
		btnSoundOffStyle=new GUIStyle();
		
		reloadTextureAboutLanguage();
	}
	
	public void reloadTextureAboutLanguage()
	{
		txtTitle=UICommon.getFileName("Setting/txtSettingTitle");
		txtLanguage=UICommon.getFileName("Setting/txtLanguage");
		txtAudio=UICommon.getFileName("Setting/txtAudio");
		
		txtHow=UICommon.getFileName("Setting/txtHow");
		
		btnInstructionStyle.normal.background=UICommon.loadTexture("Setting/btnInstruction");
		btnInstructionStyle.active.background=UICommon.loadTexture("Setting/btnInstructionSel");
		
		btnLanguageStyle.normal.background=UICommon.loadTexture("Setting/btnLanguage");
		btnLanguageStyle.active.background=UICommon.loadTexture("Setting/btnLanguageSel");
		
		// The selected look follows isSoundOn, so the page opens showing the current sound choice.
		btnSoundOnStyle.normal.background=UICommon.loadTexture(Root.singletonRef.isSoundOn?"Setting/btnOnSel":"Setting/btnOn");
		btnSoundOnStyle.active.background=UICommon.loadTexture("Setting/btnOnSel");
		
		// Mirror of the On button: its highlighted image is the normal one when isSoundOn is
		// false.
		btnSoundOffStyle.normal.background=UICommon.loadTexture(Root.singletonRef.isSoundOn?"Setting/btnOff":"Setting/btnOffSel");
		btnSoundOffStyle.active.background=UICommon.loadTexture("Setting/btnOffSel");
	}
	
	/// <summary>
	/// Fixed-pixel layout used only on DT_800x480 devices.
	/// </summary>
	void OnGUI800x480()
	{
		GUI.DrawTexture(new Rect(0,15,800,50),UICommon.loadTextureInterface(txtTitle));
		GUI.DrawTexture(new Rect(381,78,280,50),UICommon.loadTextureInterface(txtLanguage));
		
		GUI.DrawTexture(new Rect(277,214,250,35),UICommon.loadTextureInterface(txtAudio));
		// The txtHow caption is drawn only when the language is English.
		if(UICommon.currentLanguageIndex==UICommon.Language_Type.LT_English){
			GUI.DrawTexture(new Rect(204,88,145,19),UICommon.loadTexture(txtHow));
		}
		
		if(GUI.Button(new Rect(155,122,238,57),"",btnInstructionStyle)){
			Root.singletonRef.gotoInstruction();	
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		// The language page is reached by setting Root.pageName directly, while instructions go
		// through Root.gotoInstruction.
		if(GUI.Button(new Rect(411,125,238,57),"",btnLanguageStyle)){
			Root.singletonRef.pageName=Root.PageName.PN_Language;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		
		// The two sound buttons swap their normal backgrounds so the current choice stays
		// highlighted; the flag set is isSoundOn.
		if(GUI.Button(new Rect(401,256,88,57),"",btnSoundOnStyle)){
			btnSoundOnStyle.normal.background=UICommon.loadTexture("Setting/btnOnSel");
			btnSoundOffStyle.normal.background=UICommon.loadTexture("Setting/btnOff");
			
			// isSoundOn is set before the click sound is requested, and the Off button below
			// follows the same order.
			Root.singletonRef.isSoundOn = true;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if(GUI.Button(new Rect(316,256,88,57),"",btnSoundOffStyle)){
			btnSoundOffStyle.normal.background=UICommon.loadTexture("Setting/btnOffSel");
			btnSoundOnStyle.normal.background=UICommon.loadTexture("Setting/btnOn");
			
			Root.singletonRef.isSoundOn = false;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		
		// Other languages draw neither the caption image nor the two link buttons.
		if(UICommon.currentLanguageIndex==UICommon.Language_Type.LT_English){
			GUI.DrawTexture(new Rect(145,351,382,13),UICommon.loadTexture(imgPP));
			
			if(GUI.Button(new Rect(380,340,112,40),"",btnTOU)){
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Application.OpenURL("http://www.studio.example/corp/tos.html");
			}
			
			if(GUI.Button(new Rect(532,340,122,40),"",btnPP)){
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Application.OpenURL("http://www.studio.example/corp/privacy.html");
			}
		}
	}
	
	/// <summary>
	/// Scaled layout. Most x positions are the fixed layout's plus 27, half of 854-800, then
	/// multiplied by wScreenScale. For example, the instruction button moves from 155 to
	/// 182*wScreenScale. The language label shifts by 36 instead (381 to 417), and the title keeps
	/// x 0 but spans 854*wScreenScale.
	/// </summary>
	void OnGUI854x480()
	{
		GUI.DrawTexture(new Rect(0,15*UICommon.hScreenScale,854*UICommon.wScreenScale,50*UICommon.hScreenScale),UICommon.loadTextureInterface(txtTitle));
		GUI.DrawTexture(new Rect(417*UICommon.wScreenScale,78*UICommon.hScreenScale,280*UICommon.wScreenScale,50*UICommon.hScreenScale),UICommon.loadTextureInterface(txtLanguage));
		
		GUI.DrawTexture(new Rect(304*UICommon.wScreenScale,214*UICommon.hScreenScale,250*UICommon.wScreenScale,35*UICommon.hScreenScale),UICommon.loadTextureInterface(txtAudio));
		if(UICommon.currentLanguageIndex==UICommon.Language_Type.LT_English){
			GUI.DrawTexture(new Rect(231*UICommon.wScreenScale,88*UICommon.hScreenScale,145*UICommon.wScreenScale,19*UICommon.hScreenScale),UICommon.loadTextureInterface(txtHow));
		}
		
		if(GUI.Button(new Rect(182*UICommon.wScreenScale,122*UICommon.hScreenScale,238*UICommon.wScreenScale,57*UICommon.hScreenScale),"",btnInstructionStyle)){
			Root.singletonRef.gotoInstruction();	
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if(GUI.Button(new Rect(438*UICommon.wScreenScale,125*UICommon.hScreenScale,238*UICommon.wScreenScale,57*UICommon.hScreenScale),"",btnLanguageStyle)){
			Root.singletonRef.pageName=Root.PageName.PN_Language;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		
		// Same background swap and isSoundOn write as the fixed layout, so either layout leaves
		// the other in step.
		if(GUI.Button(new Rect(428*UICommon.wScreenScale,256*UICommon.hScreenScale,88*UICommon.wScreenScale,57*UICommon.hScreenScale),"",btnSoundOnStyle)){
			btnSoundOnStyle.normal.background=UICommon.loadTexture("Setting/btnOnSel");
			btnSoundOffStyle.normal.background=UICommon.loadTexture("Setting/btnOff");
			
			Root.singletonRef.isSoundOn = true;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		if(GUI.Button(new Rect(343*UICommon.wScreenScale,256*UICommon.hScreenScale,88*UICommon.wScreenScale,57*UICommon.hScreenScale),"",btnSoundOffStyle)){
			btnSoundOffStyle.normal.background=UICommon.loadTexture("Setting/btnOffSel");
			btnSoundOnStyle.normal.background=UICommon.loadTexture("Setting/btnOn");
			
			Root.singletonRef.isSoundOn = false;
			Root.singletonRef.playUISound("Audio/Click_Opt6");
		}
		
		// Links and caption stay English-only here too.
		if(UICommon.currentLanguageIndex==UICommon.Language_Type.LT_English){
			GUI.DrawTexture(new Rect(172*UICommon.wScreenScale,351*UICommon.hScreenScale,382*UICommon.wScreenScale,13*UICommon.hScreenScale),UICommon.loadTexture(imgPP));
			
			if(GUI.Button(new Rect(407*UICommon.wScreenScale,340*UICommon.hScreenScale,112*UICommon.wScreenScale,40*UICommon.hScreenScale),"",btnTOU)){
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Application.OpenURL("http://www.studio.example/corp/tos.html");
			}
			
			if(GUI.Button(new Rect(559*UICommon.wScreenScale,340*UICommon.hScreenScale,122*UICommon.wScreenScale,40*UICommon.hScreenScale),"",btnPP)){
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Application.OpenURL("http://www.studio.example/corp/privacy.html");
			}
		}
	}
	
	public void OnGUI()
	{
		// The background is drawn first so the layout draws over it. It fills UICommon.screenWidth
		// by screenHeight.
		GUI.DrawTexture(new Rect(0,0,UICommon.screenWidth,UICommon.screenHeight),UICommon.loadNormalTexture(bkgTexture));
		if(UICommon.deviceType==UICommon.Device_Type.DT_800x480){
			OnGUI800x480();
		}
		else{
			OnGUI854x480();
		}
	}
}
