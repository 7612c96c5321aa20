/*
 * Draws a language-selection screen: a back button, a title and a 5-by-3 grid of fifteen image
 * buttons, plus a download flow with a timeout that runs after a new language is picked. Start
 * must run before OnGUI so that the button styles and texture paths exist. OnGUI paints the
 * background and then hands off to one of two layouts, chosen by UICommon.deviceType. Picking a
 * language sets Root.singletonRef.isLoadingLanguage and records startDownloadingTime. On each
 * later pass, the elapsed Time.fixedTime is compared with timeoutSeconds, which either keeps
 * calling startLoadLanguage behind a loading overlay or switches to a cancel/retry menu.
 */
using UnityEngine;

public class LanguagePage : ScriptableObject
{
		string bkgTexture;
		string txtTitle;
		string imgLoading;
		/// <summary>
		/// One style per language button. Index i matches (int)UICommon.Language_Type and the
		/// texture files numbered i+1.
		/// </summary>
		GUIStyle[] btnLanguageStyle = new GUIStyle[15];
		GUIStyle btnBackStyle;
		/// <summary>
		/// Time.fixedTime when the current download attempt began. When offline it is set back by
		/// timeoutSeconds so the retry menu shows at once.
		/// </summary>
		float    startDownloadingTime;
		/// <summary>
		/// Seconds an attempt may run before the retry menu replaces the loading overlay; 600 is
		/// ten minutes.
		/// </summary>
		float	 timeoutSeconds = 600.0f;
		/// <summary>
		/// True while the cancel/retry menu is up. The language grid is drawn only while this is
		/// false. Cancelling and a started retry both clear it.
		/// </summary>
		bool	 canShowMenu;
		GUIStyle btnCancelStyle;
		GUIStyle btnTryStyle;
		/// <summary>
		/// Frame of the loading animation, cycling from 0 to 3; it selects the resource named
		/// "imgloading" plus this number.
		/// </summary>
		int		 loadingAnimationIndex;
		/// <summary>
		/// Time.fixedTime of the last frame advance, so the animation steps at most once per
		/// second.
		/// </summary>
		float	 lastLoadingAnimationTime;
		
		public void Start()
		{
				bkgTexture = "Setting/bkgSetting";
				
				btnCancelStyle = new GUIStyle();
				btnCancelStyle.normal.background = (Texture2D)Resources.Load("btnNetCancel");
				btnCancelStyle.active.background = (Texture2D)Resources.Load("btnNetCancelSel");
				
				btnTryStyle = new GUIStyle();
				btnTryStyle.normal.background = (Texture2D)Resources.Load("btnNetTry");
				btnTryStyle.active.background = (Texture2D)Resources.Load("btnNetTrySel");
				
				btnBackStyle = new GUIStyle();
				btnBackStyle.normal.background = UICommon.loadTexture("Language/btnLanguageBack");
				btnBackStyle.active.background = UICommon.loadTexture("Language/btnLanguageBackSel");
				
				// Loads both textures for each of the 15 buttons. Button i uses files numbered
				// i+1, e.g. index 0 uses btnLanguage1 and btnLanguage1Sel.
				for (int i = 0; i < 15; ++i)
				{
						btnLanguageStyle[i] = new GUIStyle();
						string strUnSel = "Language/btnLanguage" + (i + 1);
						string strSel = "Language/btnLanguage" + (i + 1) + "Sel";
						btnLanguageStyle[i].normal.background = UICommon.loadTexture(strUnSel);
						btnLanguageStyle[i].active.background = UICommon.loadTexture(strSel);
				}
				
				// The current language's button shows its Sel texture even in the normal state,
				// which marks it as the chosen one.
				string strPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1) + "Sel";
				btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadTexture(strPath);
				reloadTextureAboutLanguage();
				imgLoading = "Language/loadingLanguage";
		}
		
		
		/// <summary>
		/// Refreshes txtTitle to the path UICommon.getFileName returns for the current language.
		/// </summary>
		public void reloadTextureAboutLanguage()
		{
				txtTitle = UICommon.getFileName("Language/txtLanguageTitle");
		}
		
		
		/// <summary>
		/// Layout for 800x480 screens, using raw, unscaled pixel coordinates.
		/// </summary>
		void OnGUI800x480()
		{
				GUI.DrawTexture(new Rect(0, 15, 800, 50), UICommon.loadTextureInterface(txtTitle));
			
				// Back is ignored while a language load is in progress, so the page cannot be left
				// during a download.
				if (GUI.Button(new Rect(30, 13, 68, 49), string.Empty, btnBackStyle))
				{
					if (Root.singletonRef.isLoadingLanguage == false)
					{
						Root.singletonRef.gotoSetting();
						Root.singletonRef.playUISound("Audio/Click_Opt7");		
					}
				}
				
				// The grid is hidden while the retry menu is up, so a new language cannot be
				// picked until the current attempt is cancelled or retried.
				if (canShowMenu == false)
				{	
						for (int i = 0; i < 5; ++i)
						{
								for (int j = 0; j < 3; ++j)
								{
										// The button index is row*3+col. For row 2, column 1 the
										// rect sits at x=29+254=283, y=73+124=197, and it uses
										// style and language index 7.
										if (GUI.Button(new Rect(29 + 254 * j, 73 + 62 * i, 238, 57), string.Empty, btnLanguageStyle[i * 3 + j]))
										{
												if (Root.singletonRef.isLoadingLanguage == true)
												{
														// continue moves on to the next grid button, so the
														// click is ignored but the remaining buttons are
														// still drawn this pass.
														continue;
												}
												
												if ((int)UICommon.currentLanguageIndex == i * 3 + j)
												{
														continue;
												}
											
												// Restores the previous language's button to its
												// unselected texture before the index moves.
												string strPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1);
												btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strPath);
			
												UICommon.currentLanguageIndex = (UICommon.Language_Type)(i * 3 + j);
												string strSelPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1) + "Sel";
												btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strSelPath);
			
												Root.singletonRef.playUISound("Audio/Click_Opt6");
												// Setting the flag here makes the loading block
												// below run from this same pass onward.
												Root.singletonRef.isLoadingLanguage = true;
												loadingAnimationIndex = 0;
	
												// When offline, backdating the start by
												// timeoutSeconds makes the elapsed time equal the
												// timeout at once, so the check below fails and the
												// retry menu appears without waiting.
												if (Application.internetReachability == NetworkReachability.NotReachable)
												{
														startDownloadingTime = Time.fixedTime - timeoutSeconds;
												}
												else
												{
														startDownloadingTime = Time.fixedTime;
												}
										}
								}
						}
				}
				
				// Before the timeout, the overlay is drawn and startLoadLanguage is called on
				// every OnGUI pass. Once the elapsed time reaches timeoutSeconds, canShowMenu goes
				// true and the retry menu takes over.
				if (Root.singletonRef.isLoadingLanguage)
				{
						if (Time.fixedTime - startDownloadingTime < timeoutSeconds)
						{
								showRetryBackground();
								
								Root.singletonRef.startLoadLanguage();
						}
						else
						{
								canShowMenu = true;
								showRetryMenu();
						}
				}	
		}
		
		
		/// <summary>
		/// Draws a full-screen loading backdrop, then either the animated progress bar and download
		/// text (within the timeout) or the download popup (after it). On non-800x480 devices
		/// everything shifts 27 scaled pixels right, which is (854-800)/2 and centres the 800-wide
		/// layout.
		/// </summary>
		void showRetryBackground()
		{
				float fxOffset = 0;
				if (UICommon.deviceType != UICommon.Device_Type.DT_800x480)
				{
						fxOffset = 27.0f * UICommon.wScreenScale;
				}

				GUI.DrawTexture(new Rect(0.0f, 0.0f, UICommon.screenWidth, UICommon.screenHeight), 
		                (Texture2D)Resources.Load("bkgLoading"));
				
				if (Time.fixedTime - startDownloadingTime < timeoutSeconds)
				{
						GUI.DrawTexture(new Rect(fxOffset + 148.0f * UICommon.wScreenScale, 171.0f * UICommon.hScreenScale, 
	                			524.0f * UICommon.wScreenScale, 40.0f * UICommon.hScreenScale),
			                (Texture2D)Resources.Load("imgloading" + loadingAnimationIndex));
						
						// Advances the frame once more than a second has passed. After 3 it wraps
						// to 0, giving a four-frame cycle.
						if ((Time.fixedTime - lastLoadingAnimationTime) > 1.0f)
						{
								lastLoadingAnimationTime = Time.fixedTime;
								loadingAnimationIndex++;
								if (loadingAnimationIndex > 3)
								{
										loadingAnimationIndex = 0;
								}
						}
						
						GUI.DrawTexture(new Rect(fxOffset + 34.0f * UICommon.wScreenScale, 213.0f * UICommon.hScreenScale, 
								732 * UICommon.wScreenScale, 38 * UICommon.hScreenScale), 
				                (Texture2D)Resources.Load("txtDownload"));	
				}
				else
				{
						// After the timeout, the download text is kept only when the device
						// reports some network reachability.
						if (Application.internetReachability != NetworkReachability.NotReachable)
						{
								GUI.DrawTexture(new Rect(fxOffset + 34.0f * UICommon.wScreenScale, 213.0f * UICommon.hScreenScale, 
										732 * UICommon.wScreenScale, 38 * UICommon.hScreenScale), 
						                (Texture2D)Resources.Load("txtDownload"));
						}
				
						GUI.DrawTexture(new Rect(fxOffset + 19.0f * UICommon.wScreenScale, 151.0f * UICommon.hScreenScale, 
	                			762 * UICommon.wScreenScale, 62 * UICommon.hScreenScale),
			                (Texture2D)Resources.Load("downloadPopup"));	
				}
		}
		
		
		/// <summary>
		/// Aborts the load. It clears the loading flag, unmarks the chosen button, falls back to
		/// LT_English and marks that button, then brings the language grid back.
		/// </summary>
		public void onCancelDownload()
		{
				Root.singletonRef.playUISound("Audio/Click_Opt6");
				Root.singletonRef.isLoadingLanguage = false;
						
				string strPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1);
				btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strPath);
						
				UICommon.currentLanguageIndex = UICommon.Language_Type.LT_English;
				string strSelPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1) + "Sel";
				btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strSelPath);	
				
				canShowMenu = false;
		}
		
		
		/// <summary>
		/// Draws the timed-out backdrop with a cancel button on the left and a retry button
		/// mirrored on the right.
		/// </summary>
		void showRetryMenu()
		{
				float fxOffset = 0;
				if (UICommon.deviceType != UICommon.Device_Type.DT_800x480)
				{
						fxOffset = 27.0f * UICommon.wScreenScale;
				}
				
				showRetryBackground();
				
				if (GUI.Button(new Rect(fxOffset + 100.0f * UICommon.wScreenScale, 279 * UICommon.hScreenScale, 
	                			192 * UICommon.wScreenScale, 57 * UICommon.hScreenScale),
			                string.Empty, btnCancelStyle))
				{
						onCancelDownload();
				}
				
				// Mirrors the cancel button from the right edge: 292 is the 100 left margin plus
				// the 192 button width.
				if (GUI.Button(new Rect(UICommon.screenWidth - fxOffset - 292.0f * UICommon.wScreenScale, 279 * UICommon.hScreenScale,
	                			192 * UICommon.wScreenScale, 57 * UICommon.hScreenScale),
			                string.Empty, btnTryStyle))
				{		
						// With no network a retry tap does nothing and the menu stays up.
						// Otherwise the timer restarts and hiding the menu lets the loading
						// overlay resume.
						if (Application.internetReachability != NetworkReachability.NotReachable)
						{
								startDownloadingTime = Time.fixedTime;
								Root.singletonRef.startLoadNetResource();
								canShowMenu = false;	
						}
				}
		}
		
		
		/// <summary>
		/// Layout for other screens. The title, back button, grid and loading checks use the same
		/// logic as OnGUI800x480, with every coordinate multiplied by wScreenScale/hScreenScale.
		/// The grid's x starts at 56 rather than 29, i.e. shifted by 27.
		/// </summary>
		void OnGUI854x480()
		{
				GUI.DrawTexture(new Rect(0, 15 * UICommon.hScreenScale, 854 * UICommon.wScreenScale, 50 * UICommon.hScreenScale), UICommon.loadTextureInterface(txtTitle));
			
				if (GUI.Button(new Rect(57 * UICommon.wScreenScale, 13 * UICommon.hScreenScale, 68 * UICommon.wScreenScale, 49 * UICommon.hScreenScale), string.Empty, btnBackStyle))
				{
					if (Root.singletonRef.isLoadingLanguage == false)
					{
						Root.singletonRef.gotoSetting();
						Root.singletonRef.playUISound("Audio/Click_Opt7");		
					}
				}
				
				if (canShowMenu == false)
				{	
						for (int i = 0; i < 5; ++i)
						{
								for (int j = 0; j < 3; ++j)
								{
										if (GUI.Button(new Rect((56 + 254 * j) * UICommon.wScreenScale, (73 + 62 * i) * UICommon.hScreenScale, 
												238 * UICommon.wScreenScale, 57 * UICommon.hScreenScale), string.Empty, btnLanguageStyle[i * 3 + j]))
										{
												if (Root.singletonRef.isLoadingLanguage == true)
												{
														continue;
												}
												
												if ((int)UICommon.currentLanguageIndex == i * 3 + j)
												{
														continue;
												}
											
												string strPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1);
												btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strPath);
			
												UICommon.currentLanguageIndex = (UICommon.Language_Type)(i * 3 + j);
												string strSelPath = "Language/btnLanguage" + ((int)UICommon.currentLanguageIndex + 1) + "Sel";
												btnLanguageStyle[(int)UICommon.currentLanguageIndex].normal.background = UICommon.loadNormalTexture(strSelPath);
			
												Root.singletonRef.playUISound("Audio/Click_Opt6");
												Root.singletonRef.isLoadingLanguage = true;
	
												if (Application.internetReachability == NetworkReachability.NotReachable)
												{
														startDownloadingTime = Time.fixedTime - timeoutSeconds;
												}
												else
												{
														startDownloadingTime = Time.fixedTime;
												}
										}
								}
						}
				}
			
				if (Root.singletonRef.isLoadingLanguage)
				{
						if (Time.fixedTime - startDownloadingTime < timeoutSeconds)
						{
								showRetryBackground();

								Root.singletonRef.startLoadLanguage();
						}
						else
						{
								canShowMenu = true;
								showRetryMenu();
						}
				}
		}
		
		/// <summary>
		/// Entry point for each GUI pass. The background draws first so everything else paints over
		/// it, then the device-specific layout runs.
		/// </summary>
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
		}
}
