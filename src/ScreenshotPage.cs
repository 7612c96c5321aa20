/*
 * Runs the screen that follows an AR capture: a confirm menu, then a share menu, then a way back
 * to the AR page. OnGUI draws nothing until isLoadingFinished is set. After that it shows the
 * share menu once canShowShareMenu is true, and the confirm menu before that. Each menu has a
 * fixed 800x480 layout and a scaled layout for other devices. A share click records the frame
 * number, LateUpdate waits two frames before asking Root to take the photo, and finishTakePhoto
 * then posts it and clears the frame. gotoARPage resets every flag for the next capture.
 */
using UnityEngine;
using System;
using System.IO;


public class ScreenshotPage : ScriptableObject
{
	public Texture2D bkgTexture;
	/// <summary>
	/// Gates all drawing in OnGUI. gotoARPage clears it, and nothing in this class sets it back to
	/// true.
	/// </summary>
	public bool isLoadingFinished = false;
	
	string bkgConfirmMenu;
	string txtConfirm;
	GUIStyle btnYesStyle;
	GUIStyle btnNoStyle;
	
	string bkgShareMenu;
	GUIStyle btnCloseStyle;
	GUIStyle btnTwitterStyle;
	GUIStyle btnFacebookStyle;
	string txtShare;
	string imgLogo;
	
	/// <summary>
	/// Picks the menu OnGUI shows: false for confirm, true for share. startTakeScreen sets it and
	/// gotoARPage clears it.
	/// </summary>
	bool canShowShareMenu = false;
	bool isShareFacebook = false;
	/// <summary>
	/// Set by finishTakePhoto and cleared by gotoARPage. While true, the share panel and its
	/// buttons are not drawn.
	/// </summary>
	public bool isWaitingShare = false;
	
	/// <summary>
	/// -1 means no share is pending. Otherwise it holds the Time.frameCount of the share click,
	/// which both hides the share panel and arms LateUpdate.
	/// </summary>
	int frameSavingBackground = -1;
	/// <summary>
	/// Cleared after Yes, so the confirm panel stops drawing and only the logo remains until the
	/// share menu appears.
	/// </summary>
	bool canShowConfirmMenu = true;
	
	/// <summary>
	/// Must run before reloadTextureAboutLanguage, because that method writes into the GUIStyle
	/// objects created here.
	/// </summary>
	public void Start ()
	{
		bkgConfirmMenu=UICommon.getFileName("AR/imgConfirm");
		
		btnYesStyle=new GUIStyle();
		btnNoStyle=new GUIStyle();
		
		bkgShareMenu=UICommon.getFileName("AR/bkgShare");
		btnCloseStyle=new GUIStyle();
		btnTwitterStyle=new GUIStyle();
		btnFacebookStyle=new GUIStyle();
		
		imgLogo=UICommon.getFileName("AR/imgLogo");
		
		
		
		// Sized from the screen at Start time, in RGB24 with no mipmaps. A later change of screen
		// size does not resize it.
		bkgTexture=new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		
		reloadTextureAboutLanguage();
	}
	
	/// <summary>
	/// Reloads every language-dependent asset: text image names plus the normal and pressed
	/// backgrounds of all five button styles. It can be called again after a language change.
	/// </summary>
	public void reloadTextureAboutLanguage()
	{
		txtConfirm=UICommon.getFileName("AR/txtconfirm");
		
		btnYesStyle.normal.background=UICommon.loadNormalTexture("AR/btnYes");
		btnYesStyle.active.background=UICommon.loadNormalTexture("AR/btnYesSel");
		btnNoStyle.normal.background=UICommon.loadNormalTexture("AR/btnNo");
		btnNoStyle.active.background=UICommon.loadNormalTexture("AR/btnNoSel");
		
		btnCloseStyle.normal.background=UICommon.loadNormalTexture("AR/btnCancel");
		btnCloseStyle.active.background=UICommon.loadNormalTexture("AR/btnCancelSel");
		btnTwitterStyle.normal.background=UICommon.loadNormalTexture("AR/btnTwitter");
		btnTwitterStyle.active.background=UICommon.loadNormalTexture("AR/btnTwitterSel");
		btnFacebookStyle.normal.background=UICommon.loadNormalTexture("AR/btnFacebook");
		btnFacebookStyle.active.background=UICommon.loadNormalTexture("AR/btnFacebookSel");
		
		txtShare=UICommon.getFileName("AR/txtShare");
	}
	
	public void OnGUI()
	{
		if(!isLoadingFinished){
			return;
		}
		
		if(canShowShareMenu){
			showShareMenu();
		}
		else{
			showConfirmMenu();
		}
	}
	
	void showShareMenu800x480()
	{
		// The panel and buttons hide once a share is pending or waiting, but the logo below is
		// still drawn.
		if(frameSavingBackground<0 && !isWaitingShare){
			GUI.DrawTexture(new Rect(271,174,262,201),UICommon.loadNormalTexture(bkgShareMenu));
			GUI.DrawTexture(new Rect(288,182,230,30),UICommon.loadTextureInterface(txtShare));
			if(GUI.Button (new Rect(319,304,164,57),"",btnCloseStyle)){
				gotoARPage();
				Root.singletonRef.playUISound("Audio/Click_Opt7");
				}
			if(GUI.Button (new Rect(326,224,64,63),"",btnFacebookStyle)){
				// For example, a click on frame 100 stores 100 here. The panel vanishes on the
				// next OnGUI pass, and LateUpdate fires on frame 102.
				frameSavingBackground=Time.frameCount;
				isShareFacebook=true;
				}
			if(GUI.Button (new Rect(414,224,64,63),"",btnTwitterStyle)){
				frameSavingBackground=Time.frameCount;
				isShareFacebook=false;
				}
		}
		
		GUI.DrawTexture(new Rect(13,9,303,69),UICommon.loadNormalTexture(imgLogo));
	}
	
	/// <summary>
	/// Same panel as the 800x480 layout, with x positions mostly shifted by 27 (half of 854-800)
	/// and everything multiplied by wScreenScale or hScreenScale. For example, the panel moves from
	/// x 271 to 298*wScreenScale, and the logo from 13 to 40.
	/// </summary>
	void showShareMenu854x480()
	{
		if(frameSavingBackground<0 && !isWaitingShare){
			GUI.DrawTexture(new Rect(298*UICommon.wScreenScale,174*UICommon.hScreenScale,262*UICommon.wScreenScale,201*UICommon.hScreenScale),UICommon.loadNormalTexture(bkgShareMenu));
			GUI.DrawTexture(new Rect(315*UICommon.wScreenScale,182*UICommon.hScreenScale,230*UICommon.wScreenScale,30*UICommon.hScreenScale),UICommon.loadTextureInterface(txtShare));
			if(GUI.Button (new Rect(346*UICommon.wScreenScale,304*UICommon.hScreenScale,164*UICommon.wScreenScale,57*UICommon.hScreenScale),"",btnCloseStyle)){
				gotoARPage();
				Root.singletonRef.playUISound("Audio/Click_Opt7");
				}
			if(GUI.Button (new Rect(358*UICommon.wScreenScale,224*UICommon.hScreenScale,64*UICommon.wScreenScale,63*UICommon.hScreenScale),"",btnFacebookStyle)){
				frameSavingBackground=Time.frameCount;
				isShareFacebook=true;
				}
			if(GUI.Button (new Rect(441*UICommon.wScreenScale,224*UICommon.hScreenScale,64*UICommon.wScreenScale,63*UICommon.hScreenScale),"",btnTwitterStyle)){
				frameSavingBackground=Time.frameCount;
				isShareFacebook=false;
				}
		}
		
		GUI.DrawTexture(new Rect(40*UICommon.wScreenScale,9*UICommon.hScreenScale,303*UICommon.wScreenScale,69*UICommon.hScreenScale),UICommon.loadNormalTexture(imgLogo));
	}
	
	void showShareMenu()
	{
		// Only DT_800x480 uses raw pixel positions; every other device type takes the scaled
		// layout.
		if(UICommon.deviceType==UICommon.Device_Type.DT_800x480){
			showShareMenu800x480();
		}
		else{
			showShareMenu854x480();
		}
	}
	
	public void finishTakePhoto()
	{
		// Keeps the share panel hidden after frameSavingBackground is reset below, until
		// gotoARPage runs.
		isWaitingShare = true;
		
		// shareType is set before either share call, so Root can tell the request came from a
		// screenshot.
		Root.singletonRef.shareType = Root.ShareType.ST_Screenshot;
		
		Root.singletonRef.playUISound("Audio/Click_Opt6");
		
		if(isShareFacebook){
			Root.singletonRef.shareBadge();
		}
		else{
			Root.singletonRef.postToTwitter();
		}	
		
		// Disarms LateUpdate. Until this runs, startTakePhoto is requested on every LateUpdate
		// from two frames after the click.
		frameSavingBackground = -1;
	}
	
	public void LateUpdate ()
	{
		if(frameSavingBackground<0){
			return;
		}
		// Waits until at least two frames have passed since the click. A click on frame 100
		// returns here on frames 100 and 101 and reaches startTakePhoto on frame 102.
		if(Time.frameCount-frameSavingBackground<2){
			return;
		}
		
		Root.singletonRef.startTakePhoto();
	}
	
	/// <summary>
	/// Tells each known marker object that its marker is lost. A name Find does not return, or an
	/// object lacking the component, is skipped.
	/// </summary>
	void loseAllTheMarker()
	{
		GameObject gameObj;
		
		// i runs 1 and 2, so only ImageTarget9_1 and ImageTarget9_2 are checked; the next two
		// loops do the same.
		for(int i=1;i<3;i++){
			string targetName = "ImageTarget9_"+i;
			gameObj=GameObject.Find(targetName);
			if(gameObj){
				MarkerBahaviour9 mk=gameObj.GetComponent("MarkerBahaviour9") as MarkerBahaviour9;
				if(mk){
					mk.onLoseMarker();
				}
			}
		}
		for(int i=1;i<3;i++){
			string targetName = "ImageTarget10_"+i;
			gameObj=GameObject.Find(targetName);
			if(gameObj){
				MarkerBahaviour10 mk=gameObj.GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
				if(mk){
					mk.onLoseMarker();
				}
			}
		}
		for(int i=1;i<3;i++){
			string targetName = "ImageTarget11_"+i;
			gameObj=GameObject.Find(targetName);
			if(gameObj){
				MarkerBahaviour11 mk=gameObj.GetComponent("MarkerBahaviour11") as MarkerBahaviour11;
				if(mk){
					mk.onLoseMarker();
				}
			}
		}
		// This object is looked up by a single name and gets check_shot_back rather than
		// onLoseMarker.
		gameObj=GameObject.Find("spider_man_12");
		if(gameObj){
			MarkerBahaviour12 mk=gameObj.GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
			if(mk){
				mk.check_shot_back();
			}
		}
		// i runs 1 to 6 for this group.
		for(int i=1;i<7;i++){
			string targetName = "ImageTarget13_"+i;
			gameObj=GameObject.Find(targetName);
			if(gameObj){
				MarkerBahaviour13 mk=gameObj.GetComponent("MarkerBahaviour13") as MarkerBahaviour13;
				if(mk){
					mk.onLoseMarker();
				}
			}
		}
	}
	
	/// <summary>
	/// Resets this page and returns Root to the AR page. It clears isLoadingFinished so nothing
	/// draws until it is set again, clears markers, restarts the camera, and re-arms the confirm
	/// menu for the next capture.
	/// </summary>
	public void gotoARPage()
	{
		GLOBAL.pre_global.open_update_key();
		
		isLoadingFinished = false;
		
		canShowShareMenu = false;
		
		loseAllTheMarker();
		
		CameraDevice.Instance.Start();
		
		Root.singletonRef.pageName=Root.PageName.PN_AR;
		Root.singletonRef.canRedetect=true;
		Root.singletonRef.showReplayButton=true;
						
		canShowConfirmMenu=true;
		
		isWaitingShare = false;
	}
	
	void showConfirmMenu800x480()
	{
		if(canShowConfirmMenu){
			GUI.DrawTexture(new Rect(293,200,217,117),UICommon.loadNormalTexture(bkgConfirmMenu));
			GUI.DrawTexture(new Rect (250,212,300,30),UICommon.loadTextureInterface(txtConfirm));
			// No returns straight to AR, with the sound played after the reset.
			if(GUI.Button(new Rect(326,248,65,61),"",btnNoStyle)){
				gotoARPage();
				Root.singletonRef.playUISound("Audio/Click_Opt7");
			}
			// Yes asks Root to take the screen and hides the confirm panel; in this layout the
			// sound plays first.
			if(GUI.Button(new Rect(411,249,64,60),"",btnYesStyle)){
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Root.singletonRef.startTakeScreen();
				canShowConfirmMenu=false;
			}
		}
		
		GUI.DrawTexture(new Rect(13,9,303,69),UICommon.loadNormalTexture(imgLogo));
	}
	
	public void startTakeScreen()
	{
		// The PNG is written first, and its full path is then handed to the gallery call. The
		// result is only logged.
		string filePath=saveScreenshotToSDCard();
		bool ret=EtceteraAndroid.saveImageToGallery(filePath,"My image from Unity");
		Debug.Log("did save to gallery: "+ret);
		
		// From the next OnGUI pass, the share menu replaces the confirm menu.
		canShowShareMenu=true;
	}
	
	string saveScreenshotToSDCard()
	{
		// Copies the whole screen from the current render target into a temporary texture.
		Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        byte[] bytes = screenShot.EncodeToPNG();
		// The texture is destroyed once its PNG bytes are held in the array.
		UnityEngine.Object.Destroy(screenShot);
		
		DateTime time = DateTime.Now;
		// Date and time fields are not zero-padded. Two saves within the same second get the same
		// name, and File.WriteAllBytes overwrites the first.
		string filename = time.Year.ToString()+"-"+time.Month.ToString()+"-"+time.Day.ToString()+"-"+time.Hour.ToString()+"-"+time.Minute.ToString()+"-"+time.Second.ToString()+".png";
        string filePath = Path.Combine (Application.persistentDataPath, filename);
        File.WriteAllBytes(filePath, bytes);
        Debug.Log(filePath);
		
		return filePath;
	}
	
	/// <summary>
	/// Scaled confirm layout, with x shifted by 27 from the fixed one in most places (293 to 320,
	/// 326 to 353, 411 to 438).
	/// </summary>
	void showConfirmMenu854x480()
	{
		if(canShowConfirmMenu){
			GUI.DrawTexture(new Rect(320*UICommon.wScreenScale,200*UICommon.hScreenScale,217*UICommon.wScreenScale,117*UICommon.hScreenScale),UICommon.loadNormalTexture(bkgConfirmMenu));
			GUI.DrawTexture(new Rect (278*UICommon.wScreenScale,213*UICommon.hScreenScale,300*UICommon.wScreenScale,30*UICommon.hScreenScale),UICommon.loadTextureInterface(txtConfirm));
			if(GUI.Button(new Rect(353*UICommon.wScreenScale,248*UICommon.hScreenScale,65*UICommon.wScreenScale,61*UICommon.hScreenScale),"",btnNoStyle)){
				gotoARPage();
				Root.singletonRef.playUISound("Audio/Click_Opt7");
			}
			if(GUI.Button(new Rect(438*UICommon.wScreenScale,249*UICommon.hScreenScale,64*UICommon.wScreenScale,60*UICommon.hScreenScale),"",btnYesStyle)){
				// Here the sound plays after startTakeScreen, the reverse of the fixed layout.
				Root.singletonRef.startTakeScreen();
				canShowConfirmMenu=false;
				Root.singletonRef.playUISound("Audio/Click_Opt6");
			}
		}
		
		GUI.DrawTexture(new Rect(40*UICommon.wScreenScale,9*UICommon.hScreenScale,303*UICommon.wScreenScale,69*UICommon.hScreenScale),UICommon.loadNormalTexture(imgLogo));
	}
	
	void showConfirmMenu()
	{
		// As with the share menu, any device type other than DT_800x480 gets the scaled layout.
		if(UICommon.deviceType==UICommon.Device_Type.DT_800x480){
			showConfirmMenu800x480();
		}
		else{
			showConfirmMenu854x480();
		}
	}
}
