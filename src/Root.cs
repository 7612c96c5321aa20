/*
 * Runs a single-scene AR app: it draws and routes input to one page object at a time, loads a
 * remote XML configuration and an asset bundle, tracks which badges are unlocked, and posts badges
 * or screenshots to Facebook and Twitter. Start reads saved badge state, hooks the social-network
 * events, builds the page objects and starts the loadXMLData → loadAsset coroutine chain. Until
 * hasBundleData becomes true, OnGUI shows only the loading screen or the download popup;
 * afterwards it draws the page chosen by pageName, and Update forwards input to that page.
 * Detecting a marker sets selectedBadgeIndex. A finished animation then unlocks that badge and
 * saves it to PlayerPrefs. The sharing methods read their text from the loaded XML document,
 * indexed by the current language.
 */
using System.Collections;
using System.Xml;
using UnityEngine;


public class Root : MonoBehaviour
{
    /// <summary>
    /// Set in Start before initUI runs. gotoInstruction and gotoBadgePage switch pages through it
    /// rather than through this.
    /// </summary>
    public static Root singletonRef = null;
    public bool hasFinishedAnimation = false;
    public bool isFromUIPage = true;

    public float hSliderValue = 0f;

    public bool isPlayingBadgeAnimation = false;
    public bool isBadgeLock = false;
    public bool showReplayButton = true;
    public int selectedBadgeIndex = 0;
    private int bundleVersion = 30;

    public enum PageName
    {
        PN_Home,
        PN_AR,
        PN_Screenshot,
        PN_MovieInfo,
        PN_Setting,
        PN_Instruction,
        PN_Mission,
        PN_Badge,
        PN_Language,
        PN_Replay,
        PN_Video,
        PN_Share,
        PN_Debug,
        PN_Count,
    }

    public enum ShareType
    {
        ST_Screenshot,
        ST_Badge,
        ST_Count,
    }

    /// <summary>
    /// Selects which page gets OnGUI and Update. It also gates marker handling, AR sounds and the
    /// nav menu.
    /// </summary>
    public PageName pageName = PageName.PN_Home;
    public NavMenu navMenu;
    private HomePage home = null;
    private MovieInfoPage moviePage = null;
    private SettingPage settingPage = null;
    private InstructionPage instructionPage = null;
    private MissionPage missionPage = null;
    public ARPage arPage = null;
    private BadgePage badgePage = null;
    private LanguagePage languagePage = null;
    private ScreenshotPage ssPage = null;
    private DebugPage debugPage = null;
    private MediaManager mediaManager = null;
    public TextTable textTable = null;
    public string currentMarkerName = null;
    public bool canRedetect = false;
    public bool canShowIndicator = false;
    public bool canShowIndicatorTransparent = false;
    public bool hideControl = false;

    /// <summary>
    /// Four resource names, "imgloading0" to "imgloading3", filled in Start and cycled by
    /// renderLoadingAnimation.
    /// </summary>
    private string[] imgLoading = new string[4];
    private string imgDownloadPopup;
    private string imgReactive;
    private string bkgLoading;
    private string bkgLoading2;
    private string imgBlack;
    public bool canSaveScreenshot = false;
    public bool ifMarker6FirstAttack = true;
    public bool isFirstTimeReadInstruction = true;
    /// <summary>
    /// When true, loadAsset uses fixed per-device links instead of links from the XML. It is set
    /// once by startLoadLanguage so that a second local load is never started.
    /// </summary>
    private bool loadFromLocal = false;
    public bool isAppPause = false;
    /// <summary>
    /// Set on every resume after the first. While true, Update skips all other input and OnGUI
    /// covers the page with imgReactive until the screen is touched.
    /// </summary>
    private bool canShowReactive = false;

    private Vector3 hitPoint;
    private Vector3 vTouchDown;
    private float touchMoveDistance = 0f;

    private int loadingAnimationIndex = 0;
    private float loadingAnimationTime = 0;
    public bool isLoadingLanguage = false;
    public bool isSoundOn = true;
    private string currentVersionFor = "sony";

    private GUIStyle btnQuitStyle;

    public struct BadgeData
    {
        public string name;
        public int index;
        public bool isLock;
    }

    /// <summary>
    /// Holds 20 entries, but only indexes 0 to 12 are read from or written to PlayerPrefs. Entries
    /// 13 to 19 stay locked.
    /// </summary>
    public BadgeData[] badgeStates = new BadgeData[20];

    /// <summary>
    /// Lets the first OnApplicationPause(false) pass without showing the reactivate overlay.
    /// </summary>
    private bool isFirstLaunch = true;

    /// <summary>
    /// Once set, by a download error or the 300-second timeout, it stays true, so the download
    /// popup keeps being drawn over the loading screen.
    /// </summary>
    private bool isPopupState = false;
    /// <summary>
    /// -1 means loading has not started. loadXMLData sets it to Time.fixedTime, or to 0.1 when
    /// there is no network, and renderLoadingAnimation measures the 300-second timeout from it.
    /// </summary>
    private float startDownloadTime = -1f;
    private bool canShowLoadingBackground = true;
    /// <summary>
    /// Bundle version recorded in PlayerPrefs under "bundle version". 0 means no bundle has been
    /// recorded.
    /// </summary>
    private int bundleVersionInDevice = 0;

    /// <summary>
    /// Filled by loadXMLData. Text elements hold one child per language, picked with
    /// (int)UICommon.currentLanguageIndex.
    /// </summary>
    private XmlDocument doc = new XmlDocument();

    void initFacebook()
    {
        // Subscribes the handlers and then logs out, so any session from an earlier run ends at
        // startup and shareBadge goes through login again.
        FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
        FacebookManager.loginFailedEvent += error => { Debug.Log("facebook login failed: " + error); };
        FacebookManager.loginSucceededEvent += onFacebookLogin;
        FacebookManager.dialogCompletedEvent += completeFacebookDialog;
        FacebookManager.dialogDidNotCompleteEvent += cancelFacebookDialog;
        FacebookAndroid.logout();
    }

    void initTwitter()
    {
        // postToTwitter calls TwitterAndroid.init when not logged in. The initialized event then
        // lands in onTwitterInitialized, which either shows login or posts.
        TwitterAndroidManager.twitterInitializedEvent += onTwitterInitialized;
        TwitterAndroidManager.loginDidSucceedEvent += onTwitterLogin;
    }

    void onTwitterInitialized()
    {
        Debug.Log("---------onTwitterInitialized------------");
        // Without a login, the dialog is shown and onTwitterLogin schedules the post. With a
        // login, the post is scheduled here after the same 3-second delay.
        if (!TwitterAndroid.isLoggedIn())
        {
            isWaitingTwitter = true;
            TwitterAndroid.showLoginDialog();
        }
        else
        {
            Invoke("postToTwitter", 3f);
            isWaitingTwitter = false;
        }
    }

    void logoutTwitter()
    {
        TwitterAndroid.logout();
    }

    void loginTwitter()
    {
        TwitterAndroid.showLoginDialog();
    }

    void initUI()
    {
        // The pages are ScriptableObjects, which Unity does not call Start on, so each one is
        // created and started by hand. All of them must exist before OnGUI or Update touch them.
        navMenu = (NavMenu)ScriptableObject.CreateInstance(typeof(NavMenu));
        navMenu.Start();

        home = (HomePage)ScriptableObject.CreateInstance(typeof(HomePage));
        home.Start();

        moviePage = (MovieInfoPage)ScriptableObject.CreateInstance(typeof(MovieInfoPage));
        moviePage.Start();

        settingPage = (SettingPage)ScriptableObject.CreateInstance(typeof(SettingPage));
        settingPage.Start();

        instructionPage = (InstructionPage)ScriptableObject.CreateInstance(typeof(InstructionPage));
        instructionPage.Start();

        missionPage = (MissionPage)ScriptableObject.CreateInstance(typeof(MissionPage));
        missionPage.Start();

        arPage = (ARPage)ScriptableObject.CreateInstance(typeof(ARPage));
        arPage.Start();

        badgePage = (BadgePage)ScriptableObject.CreateInstance(typeof(BadgePage));
        badgePage.Start();

        languagePage = (LanguagePage)ScriptableObject.CreateInstance(typeof(LanguagePage));
        languagePage.Start();

        ssPage = (ScreenshotPage)ScriptableObject.CreateInstance(typeof(ScreenshotPage));
        ssPage.Start();

        debugPage = (DebugPage)ScriptableObject.CreateInstance(typeof(DebugPage));
        debugPage.Start();

        textTable = (TextTable)ScriptableObject.CreateInstance(typeof(TextTable));
        textTable.Start();

        imgReactive = UICommon.getFileName("imgReactivate");
    }

    public void startLoadNetResource()
    {
        // Started by name, so it runs the loadXMLData coroutine below. That coroutine starts
        // loadAsset when it succeeds.
        StartCoroutine("loadXMLData");
    }

    void Start()
    {
        Debug.Log("app start!!!!!!!!!!!!!!!!!!");
        UICommon.collectDeviceInfo();
        // Assigned before initUI, so the singleton already exists when the pages are created and
        // started.
        singletonRef = this;
        bkgLoading2 = UICommon.getFileName("imgLoadingNotFirstTime");
        bkgLoading = UICommon.getFileName("bkgLoading");
        imgBlack = "imgBlack";

        for (int i = 0; i < 4; i++)
        {
            imgLoading[i] = "imgloading" + i;
        }

        imgDownloadPopup = "downloadPopup";
        btnQuitStyle = new GUIStyle();
        btnQuitStyle.normal.background = (Texture2D)Resources.Load("btnQuit");
        btnQuitStyle.active.background = (Texture2D)Resources.Load("btnQuitSel");

        Debug.Log(btnQuitStyle);

        // Runs before startLoadNetResource because loadXMLData compares bundleVersionInDevice,
        // which is read here, against bundleVersion.
        loadBadgeState();

        initFacebook();
        initTwitter();

        initUI();
        startLoadNetResource();

        // Looked up last. Sound calls made before this point would find mediaManager still null.
        mediaManager = GameObject.Find("Root").GetComponent("MediaManager") as MediaManager;
        Input.multiTouchEnabled = false;
    }

    void OnMovieFinished()
    {

    }

    public void OnApplicationPause(bool pause)
    {
        Debug.Log("OnApplicationPause:" + pause);
        // On pause, sound is stopped and isAppPause is raised. isAppPause is cleared on the first
        // resume or when the reactivate overlay is dismissed.
        if (pause)
        {
            isAppPause = pause;
            if (mediaManager)
            {
                mediaManager.stopSound();
            }
        }
        else
        {
            // The first resume is treated as the app launch. Every later resume shows the
            // reactivate overlay instead.
            if (isFirstLaunch)
            {
                isFirstLaunch = false;
                isAppPause = false;
            }
            else
            {
                canShowReactive = true;
            }
        }

        // When STATIC.ARCamera is unset, only the color buffer is cleared to opaque black; depth
        // is left as it is.
        if (!STATIC.ARCamera)
        {
            GL.Clear(false, true, new Color(0, 0, 0, 1));
        }
    }

    void LateUpdate()
    {
        // Of all the pages, only the screenshot page gets a LateUpdate call, and only while it is
        // shown.
        if (ssPage)
        {
            if (pageName == PageName.PN_Screenshot)
            {
                ssPage.LateUpdate();
            }
        }
    }

    void finishCaptureScreenshot()
    {
        // Reached one second after startLoadScreenshot. The AR page finishes its capture first,
        // then loadScreenshot marks the screenshot page as loaded.
        arPage.finishCaptureScreenshot();
        startLoading();
    }

    void startLoading()
    {
        loadScreenshot();
    }

    public void startLoadScreenshot()
    {
        Invoke("finishCaptureScreenshot", 1.0f);
    }

    IEnumerator takePhoto()
    {
        // ReadPixels must run after the frame has finished rendering. Without this wait it would
        // copy a partly drawn frame.
        yield return new WaitForEndOfFrame();

        // Copies the whole screen into bkgTexture at (0,0), so that texture needs to be at least
        // Screen.width by Screen.height. Apply uploads the pixels before the page is told the
        // photo is done.
        ssPage.bkgTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        ssPage.bkgTexture.Apply();
        ssPage.finishTakePhoto();
    }

    public void startTakePhoto()
    {
        StartCoroutine("takePhoto");
    }

    void renderLoadingAnimation()
    {
        float x = 0f;

        // Art is laid out for 800 pixels wide. On other devices it is shifted right by 27 scaled
        // pixels, which is (854 − 800) / 2, so it sits centred on an 854-wide screen.
        if (UICommon.deviceType != UICommon.Device_Type.DT_800x480)
        {
            x = 27f * UICommon.wScreenScale;
        }

        GUI.DrawTexture(new Rect(0, 0, UICommon.screenWidth, UICommon.screenHeight),
            (Texture2D)Resources.Load(imgBlack));

        // canShowLoadingAnimation picks between two screens. One is bkgLoading with the four-frame
        // bar, used for a first or newer bundle download. The other is the static bkgLoading2.
        if (canShowLoadingBackground)
        {
            if (canShowLoadingAnimation)
            {
                GUI.DrawTexture(new Rect(x, 0, 800 * UICommon.wScreenScale, UICommon.screenHeight),
                    (Texture2D)Resources.Load(bkgLoading));

                GUI.DrawTexture(new Rect(x + 148 * UICommon.wScreenScale, 171 * UICommon.hScreenScale, 524 * UICommon.wScreenScale, 40 * UICommon.hScreenScale),
                    (Texture2D)Resources.Load(imgLoading[loadingAnimationIndex]));
                loadingAnimationTime += Time.deltaTime;
                // Each frame stays for 0.5 seconds and the index wraps from 3 back to 0, so one
                // full cycle takes 2 seconds.
                if (loadingAnimationTime > 0.5f)
                {
                    loadingAnimationTime = 0;
                    loadingAnimationIndex++;
                    if (loadingAnimationIndex > 3)
                    {
                        loadingAnimationIndex = 0;
                    }
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(x, 0, 800 * UICommon.wScreenScale, UICommon.screenHeight),
                    (Texture2D)Resources.Load(bkgLoading2));
            }
        }

        // With no network, the download popup and a quit button cover everything regardless of
        // loading state.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUI.DrawTexture(new Rect(0, 0, UICommon.screenWidth, UICommon.screenHeight),
                (Texture2D)Resources.Load(imgBlack));
            GUI.DrawTexture(new Rect(x + 19 * UICommon.wScreenScale, 209 * UICommon.hScreenScale, 762 * UICommon.wScreenScale, 62 * UICommon.hScreenScale),
                (Texture2D)Resources.Load(imgDownloadPopup));

            if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
            {
                // On 800x480 the button uses fixed pixels. The other branch uses 311, which is 284
                // plus the 27-pixel centring offset, scaled.
                if (GUI.Button(new Rect(284, 329, 236, 49),
                                string.Empty, btnQuitStyle))
                {
                    // Quits after a 0.1-second delay instead of inside the GUI event.
                    Invoke("quitApp", 0.1f);
                }
            }
            else
            {
                if (GUI.Button(new Rect(311 * UICommon.wScreenScale, 329 * UICommon.hScreenScale, 236 * UICommon.wScreenScale, 49 * UICommon.hScreenScale),
                                string.Empty, btnQuitStyle))
                {
                    Invoke("quitApp", 0.1f);
                }

            }
        }
        else
        {
            if (startDownloadTime > 0.0f)
            {
                // After 300 seconds of downloading, or after an error, the popup is shown.
                // isPopupState is set here so the popup stays up.
                if (isPopupState || Time.fixedTime - startDownloadTime > 300f)
                {
                    isPopupState = true;
                    GUI.DrawTexture(new Rect(0, 0, UICommon.screenWidth, UICommon.screenHeight),
                                    (Texture2D)Resources.Load(imgBlack));
                    GUI.DrawTexture(new Rect(x + 19 * UICommon.wScreenScale, 209 * UICommon.hScreenScale, 762 * UICommon.wScreenScale, 62 * UICommon.hScreenScale),
                               (Texture2D)Resources.Load(imgDownloadPopup));
                }
            }
        }
    }

    void renderUI()
    {
        // PN_Replay, PN_Video, PN_Share and PN_Count have no page object, so nothing is drawn for
        // them here.
        switch (pageName)
        {
            case PageName.PN_Home:
                home.OnGUI();
                break;
            case PageName.PN_MovieInfo:
                moviePage.OnGUI();
                break;
            case PageName.PN_AR:
                arPage.OnGUI();
                break;
            case PageName.PN_Instruction:
                instructionPage.OnGUI();
                break;
            case PageName.PN_Setting:
                settingPage.OnGUI();
                break;
            case PageName.PN_Mission:
                missionPage.OnGUI();
                break;
            case PageName.PN_Badge:
                badgePage.OnGUI();
                break;
            case PageName.PN_Language:
                languagePage.OnGUI();
                break;
            case PageName.PN_Debug:
                debugPage.OnGUI();
                break;
            case PageName.PN_Screenshot:
                ssPage.OnGUI();
                break;
        }

        // The nav menu is hidden on the AR, video and screenshot pages, and while a language
        // reload is in progress.
        if (pageName != PageName.PN_AR && pageName != PageName.PN_Video
                && pageName != PageName.PN_Screenshot && !isLoadingLanguage)
        {
            navMenu.OnGUI();
        }
    }

    void OnGUI()
    {
        // Nothing is drawn until an ARCamera object exists and its QCARBehaviour reports that it
        // is initialized.
        if (GameObject.Find("ARCamera"))
        {
            QCARBehaviour behaviour = GameObject.Find("ARCamera").GetComponent("QCARBehaviour") as QCARBehaviour;
            if (!behaviour.mIsInitialized)
            {
                return;
            }
        }
        else
        {
            return;
        }
        // The first three frames are skipped as well.
        if (Time.frameCount < 3)
        {
            return;
        }
        if (!hasBundleData)
        {
            renderLoadingAnimation();
            return;
        }
        renderUI();

        // Drawn after the page, so the reactivate image covers it until Update clears
        // canShowReactive.
        if (canShowReactive)
        {
            GUI.DrawTexture(new Rect(0, 0, UICommon.screenWidth, UICommon.screenHeight),
                (Texture2D)Resources.Load(imgReactive));
        }
    }

    void loadScreenshot()
    {
        ssPage.isLoadingFinished = true;
        arPage.finishLoadingScreenshot();
    }

    /// <summary>
    /// Ignored outside the AR page. The first three characters of the marker name are read as a
    /// 1-based badge number, so "012…" selects index 11. A name shorter than three characters, or
    /// one that does not start with digits, makes Substring or int.Parse throw.
    /// </summary>
    public void onDetectMarker(string name)
    {
        if (pageName != PageName.PN_AR)
        {
            return;
        }
        arPage.detectMarker = true;
        currentMarkerName = name;

        string index = currentMarkerName.Substring(0, 3);
        int badgeIndex = int.Parse(index) - 1;
        Debug.Log("index:" + badgeIndex);
        selectedBadgeIndex = badgeIndex;
        if (arPage != null)
        {
            arPage.onDetectMarker();
        }
    }

    /// <summary>
    /// The name is not used. Any lost marker clears detectMarker.
    /// </summary>
    public void onLoseMarker(string name)
    {
        if (arPage != null)
        {
            arPage.detectMarker = false;
        }
    }

    void Update()
    {
        // A tap on the AR page while no marker is tracked triggers one autofocus.
        if (Input.GetMouseButtonDown(0) && !arPage.detectMarker && pageName == PageName.PN_AR)
        {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
        }

        // While the reactivate overlay is up, a held touch dismisses it. The early return skips
        // all other input for that frame.
        if (canShowReactive)
        {
            if (Input.GetMouseButton(0))
            {
                canShowReactive = false;
                isAppPause = false;
            }
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while a language is loading on the language page. On the
            // screenshot page it stops waiting for Twitter and runs cancelFacebookDialog, which
            // restarts the camera and returns to the AR page.
            if (!(languagePage && pageName == PageName.PN_Language && isLoadingLanguage))
            {
                if (pageName == PageName.PN_Screenshot)
                {
                    isWaitingTwitter = false;
                    cancelFacebookDialog();
                }
            }
        }

        // The digit keys simulate marker events for testing. Alpha1, for example, detects marker
        // "001" and finishes its animation, which unlocks badge 0 if the AR page is shown.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            MarkerBahaviour10 m10 = GameObject.Find("ImageTarget10").GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
            m10.onDetectMarker();
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            onDetectMarker("001");
            onFinishAnimation();
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            MarkerBahaviour12 m12 = GameObject.Find("spider_man_12").GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
            m12.check_shot_back();
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            MarkerBahaviour12 m12 = GameObject.Find("spider_man_12").GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
            m12.onLoseMarker();
        }

        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            MarkerBahaviour9 m9 = GameObject.Find("ImageTarget9").GetComponent("MarkerBahaviour9") as MarkerBahaviour9;
            m9.onDetectMarker();
        }


        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            arPage.detectMarker = !arPage.detectMarker;
        }

        // Only these five pages have an Update step; every other page gets none.
        switch (pageName)
        {
            case PageName.PN_Mission:
                missionPage.Update();
                break;
            case PageName.PN_Instruction:
                instructionPage.Update();
                break;
            case PageName.PN_MovieInfo:
                moviePage.Update();
                break;
            case PageName.PN_Badge:
                badgePage.Update();
                break;
            case PageName.PN_AR:
                arPage.Update();
                break;
            default:
                break;
        }
    }

    public void gotoHome()
    {
        navMenu.gotoHome();
    }

    public void gotoMission()
    {
        navMenu.gotoMission();
    }

    public void gotoMovie()
    {
        navMenu.gotoMovie();
    }

    public void gotoSetting()
    {
        navMenu.gotoSetting();
    }

    public void gotoInstruction()
    {
        // Switches pages directly instead of through navMenu, and resets the instruction scroll
        // view each time it opens.
        singletonRef.pageName = PageName.PN_Instruction;
        instructionPage.scrollView.resetScrollPos();
    }

    public void onFinishAnimation()
    {
        // Animations that finish outside the AR page unlock nothing.
        if (pageName != PageName.PN_AR)
        {
            return;
        }
        unlockBadge();
    }

    /// <summary>
    /// Called by Invoke five seconds after unlockBadge starts the badge animation.
    /// </summary>
    void hideBadge()
    {
        if (arPage != null)
        {
            arPage.hideBadge();
        }
        isPlayingBadgeAnimation = false;
    }

    public void gotoBadgePage()
    {
        singletonRef.pageName = PageName.PN_Badge;
    }

    void loadBadgeState()
    {
        // Starts all 20 badges locked, with empty names and index equal to position.
        for (int i = 0; i < 20; i++)
        {
            badgeStates[i].name = string.Empty;
            badgeStates[i].index = i;
            badgeStates[i].isLock = true;
        }

        // The presence of "marker1" is taken to mean the prefs were written before. In that case
        // "marker0" to "marker12" are read. A stored 0 unlocks a badge, any other value locks it,
        // and a missing key reads as 0.
        if (PlayerPrefs.HasKey("marker1"))
        {
            for (int i = 0; i < 13; i++)
            {
                int state = PlayerPrefs.GetInt("marker" + i);

                if (state == 0)
                {
                    badgeStates[i].isLock = false;
                }
                else
                {
                    badgeStates[i].isLock = true;
                }
            }

            bundleVersionInDevice = PlayerPrefs.GetInt("bundle version");

        }
        else
        {
            // On a first run, all 13 stored badges are written as locked and the bundle version is
            // written as 0.
            initPlayerPrefs(true);
        }
    }

    /// <summary>
    /// state true means locked, which is stored as 1. The device bundle version is also reset to 0,
    /// so the next loadXMLData shows the animated loading screen.
    /// </summary>
    public void initPlayerPrefs(bool state)
    {
        for (int i = 0; i < 13; i++)
        {
            badgeStates[i].name = string.Empty;
            badgeStates[i].index = i;
            badgeStates[i].isLock = state;

            PlayerPrefs.SetInt("marker" + i, state ? 1 : 0);
        }

        bundleVersionInDevice = 0;
        PlayerPrefs.SetInt("bundle version", bundleVersionInDevice);

        PlayerPrefs.Save();
    }

    void unlockBadge()
    {
        // Only the first unlock of a badge does anything. Detecting an unlocked badge again
        // changes nothing and plays no animation.
        if (badgeStates[selectedBadgeIndex].isLock)
        {
            badgeStates[selectedBadgeIndex].isLock = false;
            PlayerPrefs.SetInt("marker" + selectedBadgeIndex, 0);
            PlayerPrefs.Save();

            if (arPage != null)
            {
                // The sound and the five-second hideBadge timer run only when arPage exists. The
                // saved unlock happens either way.
                arPage.unlockBadgeIndex = selectedBadgeIndex;
                arPage.onUnlockMarker(currentMarkerName);
                isPlayingBadgeAnimation = true;
                Invoke("hideBadge", 5f);
                playUISound("Audio/TASM_AR_Unlock");
            }
        }
    }

    public void shareBadge()
    {
        // With a valid session it posts at once. Otherwise it logs in, and loginSucceededEvent
        // calls onFacebookLogin, which posts. What gets posted depends on shareType, not only on
        // badges.
        if (FacebookAndroid.isSessionValid())
        {
            postToFacebook();
        }
        else
        {
            FacebookAndroid.loginWithRequestedPermissions(new string[] { "publish_stream", "email", "user_birthday" });
        }
    }

    void onFacebookLogin()
    {
        Debug.Log("on login facebook----------------------------------");
        postToFacebook();
    }

    void onReceiveUserName(string name)
    {
        postToFacebook();
    }

    /// <summary>
    /// True while a Twitter login dialog is expected. It is cleared after login, after a logged-in
    /// init, or by Escape on the screenshot page.
    /// </summary>
    bool isWaitingTwitter = false;

    void onTwitterLogin(string str)
    {
        // The post runs three seconds later, while the screenshot page returns to the AR page
        // right away.
        Invoke("postToTwitter", 3f);
        Debug.Log("-----------on twitter login---------------------------" + name);
        isWaitingTwitter = false;
        ssPage.gotoARPage();

    }

    public void postToTwitter()
    {
        Debug.Log("posttwitter------------" + TwitterAndroid.isLoggedIn());
        // The page is told of success before the update is actually sent.
        if (TwitterAndroid.isLoggedIn())
        {
            Debug.Log("twitter posting------------" + TwitterAndroid.isLoggedIn());
            switch (pageName)
            {
                case PageName.PN_AR:
                    arPage.postToTwitterSussessfully();
                    break;
                case PageName.PN_Screenshot:
                    arPage.postToTwitterSussessfully();
                    break;
                case PageName.PN_Badge:
                    badgePage.postToTwitterSussessfully();
                    break;
            }

            if (shareType == ShareType.ST_Badge)
            {
                string badgeName;
                // The Badge element at selectedBadgeIndex supplies the localized name, which is
                // placed between txtShare1 and txtShare2.
                XmlNode badge = doc.GetElementsByTagName("Badge").Item(selectedBadgeIndex);
                badgeName = badge.ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;

                string txtShare1 = doc.GetElementsByTagName("txtShare1").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
                string txtShare2 = doc.GetElementsByTagName("txtShare2").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
                string message = txtShare1 + badgeName + txtShare2;
                // Resource names are 1-based, so index 0 loads "BadgeImage/Badge1".
                string imageName = "BadgeImage/Badge" + (selectedBadgeIndex + 1);

                Texture2D t2 = (Texture2D)Resources.Load(imageName);
                TwitterAndroid.postUpdateWithImage(message, t2.EncodeToPNG());
            }
            else if (shareType == ShareType.ST_Screenshot)
            {

                string txtScreenshot = doc.GetElementsByTagName("txtTwitterScreenshot").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
                TwitterAndroid.postUpdateWithImage(txtScreenshot, ssPage.bkgTexture.EncodeToPNG());
                
                ssPage.gotoARPage();
                
            }
        }
        else if (!TwitterAndroid.isLoggedIn())
        {
            // Not logged in: Twitter is initialized, and onTwitterInitialized continues with login
            // or posting.
            TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
        }
        else
        {
            Debug.Log("showLoginDialog------------");
            isWaitingTwitter = true;
            TwitterAndroid.showLoginDialog();
        }
    }

    void cancelFacebookDialog()
    {
        // Restarts the camera that postToFacebook stops for badge shares, then returns to the AR
        // page.
        CameraDevice.Instance.Start();
        ssPage.gotoARPage();
    }

    void completeFacebookDialog()
    {
        // AR and screenshot shares are reported through arPage; badge-page shares through
        // badgePage.
        switch (pageName)
        {
            case PageName.PN_AR:
            case PageName.PN_Screenshot:
                arPage.postToFacebookSussessfully();
                break;
            case PageName.PN_Badge:
                badgePage.postToFacebookSussessfully();
                break;
        }

        CameraDevice.Instance.Start();
        ssPage.gotoARPage();
    }

    void postToFacebook()
    {
        Debug.Log("postToFacebook-------------------------" + pageName);
        // Like postToTwitter, it reports success to the page before the request is sent.
        switch (pageName)
        {
            case PageName.PN_AR:
            case PageName.PN_Screenshot:
                arPage.postToFacebookSussessfully();
                break;
            case PageName.PN_Badge:
                badgePage.postToFacebookSussessfully();
                break;
        }

        string applink;
        string title;
        string imgUrl;
        string badgeName;

        // English uses the "applink" element; every other language uses "applink2".
        if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_English)
        {
            applink = doc.GetElementsByTagName("applink").Item(0).InnerText;
        }
        else
        {
            applink = doc.GetElementsByTagName("applink2").Item(0).InnerText;
        }

        title = doc.GetElementsByTagName("title").Item(0).InnerText;
        XmlNode badge = doc.GetElementsByTagName("Badge").Item(selectedBadgeIndex);
        badgeName = badge.ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
        // The badge image is sent as the URL in the Badge element's "image" attribute, not as
        // uploaded pixels.
        imgUrl = badge.Attributes["image"].InnerText;

        string txtDownload = doc.GetElementsByTagName("txtDownload").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
        string txtShare1 = doc.GetElementsByTagName("txtShare1").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
        string txtShare2 = doc.GetElementsByTagName("txtShare2").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;
        string message = txtShare1 + badgeName + txtShare2;
        Debug.Log(applink);
        Debug.Log(title);
        Debug.Log(imgUrl);
        Debug.Log(message);
        Debug.Log(txtDownload);

        if (shareType == ShareType.ST_Badge)
        {
            Facebook.instance.postMessageWithLinkAndLinkToImage(message, applink,
                txtDownload, imgUrl, title,
                completionHandler);

            if (pageName == PageName.PN_Badge)
            {
                // The camera is stopped while the dialog is open on the badge page.
                // completeFacebookDialog and cancelFacebookDialog start it again.
                CameraDevice.Instance.Stop();
            }
        }
        else if (shareType == ShareType.ST_Screenshot)
        {


            Debug.Log("share facebook----------------------------------");

            string txtScreenshot = doc.GetElementsByTagName("txtTwitterScreenshot").Item(0).ChildNodes.Item((int)UICommon.currentLanguageIndex).InnerText;

            // Screenshots are uploaded as JPEG at quality 75, built from the same bkgTexture that
            // takePhoto fills.
            JPGEncoder encoder = new JPGEncoder(ssPage.bkgTexture, 75.0f);
            encoder.doEncoding();
            byte[] buffer = encoder.GetBytes();
            Facebook.instance.postImage(buffer,
                txtScreenshot, completionHandler);
            
            ssPage.gotoARPage();
            
        }
    }

    /// <summary>
    /// A non-null error is logged; otherwise the result is logged.
    /// </summary>
    private void completionHandler(string error, object result)
    {
        if (error != null)
        {
            Debug.LogError(error);
        }
        else
        {
            ResultLogger.logObject("face book completionHandler---------------------" + result);
        }
    }

    public void setTapTextVisible(bool visible)
    {
        if (visible)
        {
            // Showing the tap text also resets its timer to 0.
            arPage.txtShowTapTime = 0;
            arPage.canShowTapText = true;
        }
        else
        {
            arPage.canShowTapText = false;
        }
    }

    /// <summary>
    /// UI sounds play on any page, but only when sound is on. mediaManager must already be set by
    /// Start.
    /// </summary>
    public void playUISound(string name)
    {
        if (!isSoundOn)
        {
            return;
        }

        mediaManager.playSound(name);
    }

    public void playARSoundLoop(string name)
    {
        if (!isSoundOn)
        {
            return;
        }

        // AR sounds, looped or not, are dropped unless the AR page is shown.
        if (pageName != PageName.PN_AR)
        {
            return;
        }
        
        mediaManager.playLoopSound(name);
    }

    public void stopSound()
    {

        // Checks mediaManager first, so it can be called before Start has found it.
        if (mediaManager)
        {
            mediaManager.stopSound();
        }
    }

    public void playARSound(string name)
    {
        if (!isSoundOn)
        {
            return;
        }
        if (pageName != PageName.PN_AR)
        {
            return;
        }

        mediaManager.playSound(name);
    }

    public void startLoadLanguage()
    {
        Debug.Log("-------------------------" + hasBundleData);
        // Without a bundle, it starts one load from the fixed links and returns. hasBundleData is
        // set only by a delayed Invoke after the download, so the second check always returns here
        // on that call.
        if (!hasBundleData)
        {
            if (!loadFromLocal)
            {
                loadFromLocal = true;
                StartCoroutine("loadAsset");
            }

            if (!hasBundleData)
            {
                return;
            }
        }

        reloadAllText();
    }

    /// <summary>
    /// Reloads language textures one page at a time, in a chain. Unused assets are unloaded before
    /// each page. The last step clears isLoadingLanguage, which brings the nav menu back.
    /// </summary>
    public void reloadAllText()
    {
        Resources.UnloadUnusedAssets();
        navMenu.reloadTextureAboutLanguage();
        reloadText2();
    }

    void reloadText2()
    {
        Resources.UnloadUnusedAssets();
        moviePage.reloadTextureAboutLanguage();
        reloadText3();
    }

    void reloadText3()
    {
        Resources.UnloadUnusedAssets();
        settingPage.reloadTextureAboutLanguage();
        reloadText4();
    }

    void reloadText4()
    {
        Resources.UnloadUnusedAssets();
        instructionPage.reloadTextureAboutLanguage();
        reloadText5();
    }

    void reloadText5()
    {
        Resources.UnloadUnusedAssets();
        missionPage.reloadTextureAboutLanguage();
        reloadText6();
    }

    void reloadText6()
    {
        Resources.UnloadUnusedAssets();
        arPage.reloadTextureAboutLanguage();
        reloadText7();
    }

    void reloadText7()
    {
        Resources.UnloadUnusedAssets();
        badgePage.reloadTextureAboutLanguage();
        reloadText8();
    }

    void reloadText8()
    {
        Resources.UnloadUnusedAssets();
        languagePage.reloadTextureAboutLanguage();
        reloadText9();
    }

    void reloadText9()
    {
        Resources.UnloadUnusedAssets();
        ssPage.reloadTextureAboutLanguage();
        // Ends the chain. The home page and the debug page are not reloaded.
        isLoadingLanguage = false;
    }

    void quitApp()
    {
        Application.Quit();
    }

    IEnumerator loadXMLData()
    {

        // Starts the 300-second download timeout measured in renderLoadingAnimation.
        startDownloadTime = Time.fixedTime;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no network, it marks the start, waits one frame and still sends the request.
            // The error then raises the popup.
            startDownloadTime = 0.1f;
            Debug.Log("-----------------------no network");
            yield return null;
        }

        WWW tWWW = null;


        // currentVersionFor selects which of three sources the XML comes from.
        if (currentVersionFor == "la")
        {
            tWWW = new WWW("http://ar.agency.example/facebook_la.xml");
        }
        else if (currentVersionFor == "sony")
        {
            tWWW = new WWW("http://www.studio.example/movies/ar/facebook_studio.xml");
        }
        else
        {
            tWWW = new WWW("http://203.0.113.10/facebook/ar/facebook_sh_test.xml");
        }

        Debug.Log("begin xml-------------------");
        yield return tWWW;
        Debug.Log("end xml-------------------");
        if (tWWW.error != null)
        {
            isPopupState = true;
        }
        else
        {
            // With no XmlResolver, LoadXml resolves no external DTDs or entities while parsing the
            // downloaded text.
            doc.XmlResolver = null;
            doc.LoadXml(tWWW.text);
            Debug.Log(bundleVersion + "----------------------" + bundleVersionInDevice);
            // A device with no recorded bundle, or an older one, gets the animated loading screen.
            // For example, 29 on the device against 30 here gives the animation, while 30 gives
            // the static bkgLoading2.
            if (bundleVersionInDevice == 0 || bundleVersionInDevice < bundleVersion)
            {
                canShowLoadingAnimation = true;
            }
            StartCoroutine("loadAsset");
        }

        tWWW = null;
    }

    /// <summary>
    /// Set only when loadAsset succeeds.
    /// </summary>
    public AssetBundle myLoadedAssetBundle;
    /// <summary>
    /// Set by finishLoading half a second after the bundle loads. Until then, OnGUI draws only the
    /// loading screen.
    /// </summary>
    public bool hasBundleData = false;

    IEnumerator loadAsset()
    {
        Debug.Log("begin load asset-------------------------------" + Time.fixedTime);

        string link = string.Empty;
        // Fixed links are used only after startLoadLanguage sets loadFromLocal. Otherwise the link
        // comes from the XML element that matches the device resolution.
        if (loadFromLocal)
        {
            if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
            {
                if (currentVersionFor == "la")
                {
                    link = "http://ar.agency.example/spiderman_data800x480_p3.unity3d";
                }
                else if (currentVersionFor == "sony")
                {

                    link = "http://media.studio.example/video/movies/ar/spiderman_data800x480_p3.unity3d";
                }
                else
                {
                    link = "http://203.0.113.10/facebook/ar/spiderman_data800x480_p3.unity3d";
                }
            }
            else
            {
                if (currentVersionFor == "la")
                {
                    link = "http://ar.agency.example/spiderman_data854x480_p3.unity3d";
                }
                else if (currentVersionFor == "sony")
                {
                    link = "http://media.studio.example/video/movies/ar/spiderman_data854x480_p3.unity3d";
                }
                else
                {
                    link = "http://203.0.113.10/facebook/ar/spiderman_data854x480_p3.unity3d";
                }
            }
        }
        else
        {
            if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
            {
                link = doc.GetElementsByTagName("additionaldata_800x480").Item(0).InnerText;
            }
            else
            {
                link = doc.GetElementsByTagName("additionaldata_854x480").Item(0).InnerText;
            }
        }

        // With a matching version, a cached copy of the bundle is used instead of downloading
        // again.
        WWW www = WWW.LoadFromCacheOrDownload(link, bundleVersion);

        yield return www;
        // On failure, the WWW is disposed and the popup is raised; hasBundleData stays false, so
        // the loading screen remains.
        if (www.error != null)
        {
            Debug.Log(www.error + "   end load asset-------------------------------" + Time.fixedTime);
            www.Dispose();
            isPopupState = true;
        }
        else
        {
            myLoadedAssetBundle = www.assetBundle;
            www.Dispose();
            Debug.Log("end load asset-------------------------------" + Time.fixedTime);
            // Switching to the UI waits 0.5 seconds. The new version is saved right away, so the
            // next launch gets the static loading screen.
            Invoke("hideLoadingBackground", 0.5f);

            bundleVersionInDevice = bundleVersion;
            PlayerPrefs.SetInt("bundle version", bundleVersionInDevice);
            PlayerPrefs.Save();
        }
    }

    void hideLoadingBackground()
    {
        canShowLoadingBackground = false;
        finishLoading();
    }

    void finishLoading()
    {
        hasBundleData = true;
    }

    /// <summary>
    /// Chooses between the animated and the static loading screen in renderLoadingAnimation. Only
    /// loadXMLData sets it.
    /// </summary>
    private bool canShowLoadingAnimation = false;

    public void startTakeScreen()
    {
        // Delays the screenshot page's capture by 0.1 seconds.
        Invoke("callSSPageStartTakeScreen", 0.1f);
    }

    void callSSPageStartTakeScreen()
    {
        ssPage.startTakeScreen();
    }

    /// <summary>
    /// Chooses what postToFacebook and postToTwitter send: the badge message or the captured
    /// screenshot.
    /// </summary>
    public ShareType shareType = ShareType.ST_Screenshot;
}
