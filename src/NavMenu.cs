/*
 * Draws a bottom navigation bar of four tab buttons and a central start button with IMGUI, either
 * in a fixed 800x480 layout or in an 854x480 layout scaled by UICommon's screen factors. Start
 * must run before OnGUI, because it creates the GUIStyles that both layouts draw with. A tab press
 * sets Root.singletonRef.pageName through a goto method, which moves the selected image from the
 * style held in currentStyle to the new tab. The start button opens the instruction flow on a
 * first press and swaps to a continue image; otherwise it enters the AR page after notifying
 * marker objects and starting the camera device.
 */
using UnityEngine;

public class NavMenu: ScriptableObject {
    
    private string bkgTexture;
    
    /// <summary>
    /// Holds a file name from UICommon.getFileName, later passed to loadNormalTexture to draw the
    /// bar background.
    /// </summary>
    private string bkg5Buttons;

    /// <summary>
    /// The tab style currently showing its selected image; resetButtonStyle compares against it by
    /// reference, so it must point at one of the four tab styles for the old highlight to be
    /// cleared.
    /// </summary>
    private GUIStyle currentStyle;
    
    /***********************new Button in mainPage*********************/
    private GUIStyle btnHomeStyle;
    private GUIStyle btnSettingStyle;
    private GUIStyle btnMovieStyle;
    private GUIStyle btnMissionStyle;
    private GUIStyle btnStartStyle;
    
    private string imgCTM;
    
    /// <summary>
    /// Set by the start press that opens the instructions; the next start press clears it, but tab
    /// presses only restore the start image and leave it set, so the next start press still takes
    /// the AR branch.
    /// </summary>
    private bool isReadingInstruction = false;
    
    public void Start(){
        bkg5Buttons  = UICommon.getFileName("Home/bkg5Buttons");
        imgCTM = UICommon.getFileName("Home/imgCTM");
        // Styles start empty; reloadTextureAboutLanguage fills in their textures.
        btnHomeStyle = new GUIStyle();
        
        btnStartStyle = new GUIStyle();
        
        btnMissionStyle = new GUIStyle();
        
        btnMovieStyle = new GUIStyle();
        
        btnSettingStyle = new GUIStyle();
        
        // Home begins as the tracked tab, though it only shows the selected image when the page is
        // PN_Home.
        currentStyle = btnHomeStyle;
        reloadTextureAboutLanguage();
    }
    
    /// <summary>
    /// Reassigns both images of every style, which also clears any highlight, then highlights only
    /// Setting on PN_Language or Home on PN_Home; on any other page every tab shows its normal
    /// image, and currentStyle is left unchanged.
    /// </summary>
    public void reloadTextureAboutLanguage(){
        btnHomeStyle.normal.background = UICommon.loadTexture("Home/btnHome");
        btnHomeStyle.active.background = UICommon.loadTexture("Home/btnHomeSel");
        
        btnStartStyle.normal.background = UICommon.loadTexture("Home/btnStart");
        btnStartStyle.active.background = UICommon.loadTexture("Home/btnStartSel");
        
        btnMissionStyle.normal.background = UICommon.loadTexture("Home/btnMission");
        btnMissionStyle.active.background = UICommon.loadTexture("Home/btnMissionSel");
        
        btnMovieStyle.normal.background = UICommon.loadTexture("Home/btnMovie");
        btnMovieStyle.active.background = UICommon.loadTexture("Home/btnMovieSel");
        
        btnSettingStyle.normal.background = UICommon.loadTexture("Home/btnSetting");
        btnSettingStyle.active.background = UICommon.loadTexture("Home/btnSettingSel");
        
        switch(Root.singletonRef.pageName){
            case Root.PageName.PN_Language:
                btnSettingStyle.normal.background = UICommon.loadTexture("Home/btnSettingSel");
                break;
            case Root.PageName.PN_Home:
                btnHomeStyle.normal.background = UICommon.loadTexture("Home/btnHomeSel");
                break;
        } 
    }
    
    /// <summary>
    /// Coordinates are in 854x480 units multiplied by wScreenScale or hScreenScale, so the start
    /// button at x 301 lands at 451.5 when wScreenScale is 1.5; the background runs from -8 to 863
    /// so it spans slightly past both edges. GUI.Button comes first in each condition, so a button
    /// is drawn even when touchCount or isLoadingLanguage blocks its action, and the else-if chain
    /// runs at most one action per pass.
    /// </summary>
    private void OnGUI854x480(){
        //底部图
        GUI.DrawTexture(new Rect(-8*UICommon.wScreenScale,404*UICommon.hScreenScale,
                                             871*UICommon.wScreenScale,128*UICommon.hScreenScale),
                                             UICommon.loadNormalTexture(bkg5Buttons));
        //底部图结束
        
        //AR//301,392,255,185
        if(GUI.Button(new Rect(301*UICommon.wScreenScale,     
                                            392*UICommon.hScreenScale,
                                           255*UICommon.wScreenScale,    
                                           185*UICommon.hScreenScale),
                                           "", btnStartStyle)
                                           && Input.touchCount < 2 
                                           && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                // The first-time branch is skipped once the instruction page is showing.
                // gotoSetting runs first so currentStyle points at the setting style, and the
                // reload of its normal image below leaves no tab looking selected during the
                // instructions.
                if(Root.singletonRef.isFirstTimeReadInstruction 
                    && !isReadingInstruction 
                    && Root.singletonRef.pageName != Root.PageName.PN_Instruction){
                    gotoSetting();
                    Root.singletonRef.gotoInstruction();
                    btnSettingStyle.normal.background = UICommon.loadTexture("Home/btnSetting");
                    changeStartButton();
                    
                    // Unlike the 800x480 layout, this path also calls GLOBAL.pre_global.launch_web
                    // after marking the instructions as being read.
                    isReadingInstruction = true;
                    GLOBAL.pre_global.launch_web();
                }
                else{
                    // Clearing the first-time flag sends all later presses straight here; in this
                    // layout STATIC.clear_webs also runs before gotoARPage.
                    Root.singletonRef.isFirstTimeReadInstruction = false;
                    isReadingInstruction = false;
                    resetStartButton();
                    Root.singletonRef.pageName = Root.PageName.PN_AR;
                    STATIC.clear_webs();
                    gotoARPage();
                }
        }
        /**********Button Bottom***********/
        //Home Mission Movie Setting
        else if(GUI.Button(new Rect(30*UICommon.wScreenScale,
                                           410*UICommon.hScreenScale,
                                           149*UICommon.wScreenScale,
                                            72*UICommon.hScreenScale),
                                           "",btnHomeStyle)
                                           && Input.touchCount < 2 
                                           && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                // While the start button shows the continue image, a tab press puts the start
                // image back before switching tabs; the other tabs do the same.
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoHome();
        }
        else if(GUI.Button(new Rect(173*UICommon.wScreenScale,
                                           410*UICommon.hScreenScale,
                                           149*UICommon.wScreenScale,
                                            72*UICommon.hScreenScale),
                                            "",btnMissionStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoMission();
        }
        else if(GUI.Button(new Rect(535*UICommon.wScreenScale,
                                           410*UICommon.hScreenScale,
                                           149*UICommon.wScreenScale,
                                            72*UICommon.hScreenScale),
                                            "",btnMovieStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoMovie();
        }
        else  if(GUI.Button(new Rect(678*UICommon.wScreenScale,
                                           410*UICommon.hScreenScale,        
                                           149*UICommon.wScreenScale,
                                            72*UICommon.hScreenScale),
                                            "",btnSettingStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoSetting();
        }
        /**********Button Bottom***********/
        
        if(UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English && Root.singletonRef.pageName == Root.PageName.PN_Home){
            // imgCTM appears only with English on the home page, 28 units right of the home
            // button's left edge (58 against 30) and just above the bar; the 800x480 layout keeps
            // the same offset (31 against 3).
            GUI.DrawTexture(new Rect(    58*UICommon.wScreenScale,
                                                    380*UICommon.hScreenScale,
                                                    119*UICommon.wScreenScale,
                                                    15*UICommon.hScreenScale),
                                                    UICommon.loadTexture(imgCTM));
        }
    }
    
    /// <summary>
    /// Uses fixed pixel coordinates with no scaling: the 76-high background fills rows 404 to 480,
    /// and the 88-high start button from 392 also ends at 480. Its start branch has no launch_web
    /// or clear_webs call.
    /// </summary>
    private void OnGUI800x480(){
        //底部图
        GUI.DrawTexture(new Rect(0,                              404,
                                            800,                         76),
                                            UICommon.loadNormalTexture(bkg5Buttons));
        //底部图结束
        
        //AR//274,392,255,88
        if(GUI.Button(new Rect(274,     
                                            392,
                                            255,    
                                            88),
                                            "", btnStartStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(Root.singletonRef.isFirstTimeReadInstruction 
                    && !isReadingInstruction 
                    && Root.singletonRef.pageName != Root.PageName.PN_Instruction){
                    gotoSetting();
                    Root.singletonRef.gotoInstruction();
                    btnSettingStyle.normal.background = UICommon.loadTexture("Home/btnSetting");
                    changeStartButton();
                    
                    isReadingInstruction = true;
                }
                else{
                    Root.singletonRef.isFirstTimeReadInstruction = false;
                    isReadingInstruction = false;
                    resetStartButton();
                    Root.singletonRef.pageName = Root.PageName.PN_AR;
                    gotoARPage();
                }
        }
        /**********Button Bottom***********/
        //Home Mission Movie Setting
        else if(GUI.Button(new Rect(3,410,149,70),
                                            "",btnHomeStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoHome();
        }
        else if(GUI.Button(new Rect(146,410,149,70),
                                            "",btnMissionStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoMission();
        }
        else if(GUI.Button(new Rect(508,410,149,70),
                                            "",btnMovieStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoMovie();
        }
        else  if(GUI.Button(new Rect(651,410,149,70),
                                            "",btnSettingStyle)
                                            && Input.touchCount < 2 
                                            && !Root.singletonRef.isLoadingLanguage){
                Root.singletonRef.playUISound("Audio/Click_Opt6");
                if(isReadingInstruction){
                    resetStartButton();
                }
                gotoSetting();
        }
        /**********Button Bottom***********/
        
        if(UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English && Root.singletonRef.pageName == Root.PageName.PN_Home){
            GUI.DrawTexture(new Rect(31,
                                                380,
                                                119,
                                                15),
                                                UICommon.loadTexture(imgCTM));
        }
    }
    
    /// <summary>
    /// DT_800x480 gets the fixed layout; every other device type falls back to the scaled 854x480
    /// one.
    /// </summary>
    public void OnGUI(){
        if(UICommon.deviceType == UICommon.Device_Type.DT_800x480){
            OnGUI800x480();
        }else{
            OnGUI854x480();
        }
    }
    
    /// <summary>
    /// Restores the unselected image of the tab held in currentStyle; if that matches none of the
    /// four, nothing changes.
    /// </summary>
    private void resetButtonStyle(){
        if(currentStyle == btnHomeStyle){
            currentStyle.normal.background = UICommon.loadTexture("Home/btnHome");
        }else if(currentStyle == btnMissionStyle){
            currentStyle.normal.background = UICommon.loadTexture("Home/btnMission");
        }else if(currentStyle == btnMovieStyle){
            currentStyle.normal.background = UICommon.loadTexture("Home/btnMovie");
        }else if(currentStyle == btnSettingStyle){
            currentStyle.normal.background = UICommon.loadTexture("Home/btnSetting");
        }
    }
    
    /// <summary>
    /// The old highlight must be cleared before currentStyle is reassigned, otherwise the previous
    /// tab would keep its selected image. gotoMission, gotoMovie and gotoSetting follow the same
    /// order with their own page name and image.
    /// </summary>
    public void gotoHome(){
        resetButtonStyle();
        Root.singletonRef.pageName = Root.PageName.PN_Home;
        currentStyle = btnHomeStyle;
        currentStyle.normal.background = UICommon.loadTexture("Home/btnHomeSel");
    }
    
    public void gotoMission(){
        resetButtonStyle();
        Root.singletonRef.pageName = Root.PageName.PN_Mission;
        currentStyle = btnMissionStyle;
        currentStyle.normal.background = UICommon.loadTexture("Home/btnMissionSel");
    }
    
    public void gotoMovie(){
        resetButtonStyle();
        Root.singletonRef.pageName = Root.PageName.PN_MovieInfo;
        currentStyle = btnMovieStyle;
        currentStyle.normal.background = UICommon.loadTexture("Home/btnMovieSel");
    }
    
    public void gotoSetting(){
        resetButtonStyle();
        Root.singletonRef.pageName = Root.PageName.PN_Setting;
        currentStyle = btnSettingStyle;
        currentStyle.normal.background = UICommon.loadTexture("Home/btnSettingSel");
    }
    
    /// <summary>
    /// Swaps the start button to the continue images; resetStartButton swaps them back.
    /// </summary>
    public void changeStartButton(){
        btnStartStyle.normal.background = UICommon.loadTexture("Home/btnContinue");
        btnStartStyle.active.background = UICommon.loadTexture("Home/btnContinueSel");
    }
    
    private void resetStartButton(){
        btnStartStyle.normal.background = UICommon.loadTexture("Home/btnStart");
        btnStartStyle.active.background = UICommon.loadTexture("Home/btnStartSel");
        
        // Asks Unity to unload assets nothing references anymore; this runs on every AR entry from
        // the start button and on tab presses during the instruction flow.
        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// loseAllTheMarker runs before CameraDevice.Instance.Start; then pageName becomes PN_AR and
    /// Root's canRedetect and showReplayButton flags are turned on.
    /// </summary>
    public void gotoARPage(){
        GLOBAL.pre_global.open_update_key();
        loseAllTheMarker();
        CameraDevice.Instance.Start();
        Root.singletonRef.pageName = Root.PageName.PN_AR;
        Root.singletonRef.canRedetect = true;
        Root.singletonRef.showReplayButton = true;
    }
    
    /// <summary>
    /// Finds each marker object by name: ImageTarget9_, 10_ and 11_ with suffixes 1 and 2,
    /// ImageTarget13_ with 1 through 6, and spider_man_12, which gets check_shot_back instead of
    /// onLoseMarker. A missing object or component is skipped, because Unity's bool test fails for
    /// null or destroyed objects and the as cast yields null when GetComponent finds nothing.
    /// </summary>
    private void loseAllTheMarker(){
        STATIC.stop_ani();
        GameObject gObj;
        
        for(int i=1; i<3; i++){
            string mImageTarget = "ImageTarget9_"+i;
            gObj = GameObject.Find (mImageTarget);
            if(gObj){
                MarkerBahaviour9 mbgm = gObj.GetComponent ("MarkerBahaviour9") as MarkerBahaviour9;
                if(mbgm){
                    mbgm.onLoseMarker();
                }
            }
        }
        
        for(int i=1; i<3; i++){
            string mImageTarget = "ImageTarget10_"+i;
            gObj = GameObject.Find (mImageTarget);
            if(gObj){
                MarkerBahaviour10 mbgm = gObj.GetComponent ("MarkerBahaviour10") as MarkerBahaviour10;
                if(mbgm){
                    mbgm.onLoseMarker();
                }
            }
        }
        
        for(int i=1; i<3; i++){
            string mImageTarget = "ImageTarget11_"+i;
            gObj = GameObject.Find (mImageTarget);
            if(gObj){
                MarkerBahaviour11 mbgm = gObj.GetComponent ("MarkerBahaviour11") as MarkerBahaviour11;
                if(mbgm){
                    mbgm.onLoseMarker();
                }
            }
        }
        
        gObj = GameObject.Find ("spider_man_12");
        if(gObj){
            MarkerBahaviour12 mbgm = gObj.GetComponent ("MarkerBahaviour12") as MarkerBahaviour12;
            if(mbgm){
                mbgm.check_shot_back();
            }
        }
        
        for(int i=1; i<7; i++){
            string mImageTarget = "ImageTarget13_"+i;
            gObj = GameObject.Find (mImageTarget);
            if(gObj){
                MarkerBahaviour13 mbgm = gObj.GetComponent ("MarkerBahaviour13") as MarkerBahaviour13;
                if(mbgm){
                    mbgm.onLoseMarker();
                }
            }
        }
    }
}
