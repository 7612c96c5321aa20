/*
 * Shows a vertically scrolling information image for the current language over a background, with
 * a title and a button that opens a web page chosen by language. Start creates a MovieInfoScroll
 * and sizes it for the device. reloadTextureAboutLanguage reruns that sizing and asks the scroller
 * to reload its image, since the content height depends on the language. OnGUI draws the
 * background, then the scroller, then a mask, the title and the button on top; Update forwards to
 * the scroller.
 */
using UnityEngine;
using System;

public class MovieInfoPage : ScriptableObject
{
		private String bkgTexture;
		private String txtTitle;
		private String imgMask;
		private GUIStyle btnVisitSiteStyle;
		private MovieInfoScroll scrollView;
		
		/// <summary>
		/// Sets the scroll window and content height in unscaled pixels. Each listed language has
		/// its own content height; any language not listed, such as LT_English, falls to the
		/// default of 1128.
		/// </summary>
		void Start800x480()
		{
				scrollView.windowRect = new Rect(0.0f, 70.0f, UICommon.screenWidth, 250.0f);
				scrollView.scrollRect = new Rect(0.0f, 0.0f, UICommon.screenWidth, 400.0f);			
				scrollView.scrollPosition = new Vector2(0.0f, 0.0f);
				
				int height;
				switch (UICommon.currentLanguageIndex)
				{
				case UICommon.Language_Type.LT_ChineseTradition:
						height = 724;
						break;
				
				case UICommon.Language_Type.LT_French:
						height = 1128;
						break;
					
				case UICommon.Language_Type.LT_ChineseSimple:
						height = 727;
						break;
					
				case UICommon.Language_Type.LT_Swedish:
						height = 794;
						break;
				
				case UICommon.Language_Type.LT_Danish:
						height = 1124;
						break;
					
				case UICommon.Language_Type.LT_Portuguese:
						height = 1122;
						break;
					
				case UICommon.Language_Type.LT_LASpanish:
				case UICommon.Language_Type.LT_CSpanish:
			  		height = 1128;
			  		break;
				
				case UICommon.Language_Type.LT_German:
						height = 1109;
						break;
				
				case UICommon.Language_Type.LT_Dutch:
						height = 1060;
						break;
					
				case UICommon.Language_Type.LT_Japanese:
						height = 1062;
						break;
					
				case UICommon.Language_Type.LT_Italian:
						height = 1126;
						break;
					
				case UICommon.Language_Type.LT_Korean:
						height = 860;
						break;
					
				case UICommon.Language_Type.LT_Russian:
						height = 1062;
						break;
					
				default:
						height = 1128;
						break;
				}
				// The content width equals the screen width, so only vertical scrolling has room
				// to move.
				scrollView.contentSize = new Vector2(UICommon.screenWidth, height);
		}
		
		
		/// <summary>
		/// Scaled counterpart of Start800x480. Several languages use different base heights here
		/// (Russian 959 rather than 1062), so each layout keeps its own table.
		/// </summary>
		void Start854x480()
		{
				scrollView.windowRect = new Rect(0.0f, 70.0f * UICommon.hScreenScale, UICommon.screenWidth, 250.0f * UICommon.hScreenScale);
				scrollView.scrollRect = new Rect(0.0f, 0.0f, UICommon.screenWidth, 400.0f * UICommon.hScreenScale);			
				scrollView.scrollPosition = new Vector2(0.0f, 0.0f);
				
				int height;
				switch (UICommon.currentLanguageIndex)
				{
				case UICommon.Language_Type.LT_ChineseTradition:
						height = 657;
						break;
				
				case UICommon.Language_Type.LT_French:
						height = 1128;
						break;
					
				case UICommon.Language_Type.LT_ChineseSimple:
						height = 727;
						break;
					
				case UICommon.Language_Type.LT_Swedish:
						height = 794;
						break;
				
				case UICommon.Language_Type.LT_Danish:
						height = 1124;
						break;
					
				case UICommon.Language_Type.LT_Portuguese:
						height = 1090;
						break;
					
				case UICommon.Language_Type.LT_LASpanish:
				case UICommon.Language_Type.LT_CSpanish:
			  		height = 1128;
			  		break;
				
				case UICommon.Language_Type.LT_German:
						height = 1102;
						break;
				
				case UICommon.Language_Type.LT_Dutch:
						height = 1060;
						break;
					
				case UICommon.Language_Type.LT_Japanese:
						height = 1116;
						break;
					
				case UICommon.Language_Type.LT_Italian:
						height = 1126;
						break;
					
				case UICommon.Language_Type.LT_Korean:
						height = 860;
						break;
					
				case UICommon.Language_Type.LT_Russian:
						height = 959;
						break;
					
				default:
						height = 1128;
						break;
				}
				// The height is scaled like the window. With hScreenScale 1.5, Korean content
				// becomes 860*1.5 = 1290 tall.
				scrollView.contentSize = new Vector2(UICommon.screenWidth, height * UICommon.hScreenScale);
		}
    	
		public void Start()
		{
				bkgTexture = "MovieInfo/bkgMovieInfo";
				imgMask = "MovieInfo/imgMask";	
				
				// The scroller must exist before the device-specific sizing writes its rects.
				scrollView = (MovieInfoScroll)ScriptableObject.CreateInstance(typeof(MovieInfoScroll));

				if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
				{
						Start800x480();
				}
				else
				{
						Start854x480();
				}
				
				scrollView.isVerticalScorll = true;
				scrollView.controlID = 2;
				scrollView.pageWidth = 1;
				scrollView.Start();
				
				// The style starts empty. reloadTextureAboutLanguage fills its textures and
				// resizes the scroller, so it has to run after the scroller is created.
				btnVisitSiteStyle = new GUIStyle();
				reloadTextureAboutLanguage();
		}
		
		
		public void reloadTextureAboutLanguage()
		{
				txtTitle = UICommon.getFileName("MovieInfo/txtMovieTitle");
				btnVisitSiteStyle.normal.background = UICommon.loadTexture("MovieInfo/btnVisitSite");
				btnVisitSiteStyle.active.background = UICommon.loadTexture("MovieInfo/btnVisitSiteSel");
			
				// Sizing is repeated because the content height depends on the language now
				// selected.
				if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
				{
						Start800x480();
				}
				else
				{
						Start854x480();
				}
			
				// Makes the scroller load the new language's image and reset its scroll position.
				scrollView.reloadTextureAboutLanguage();
		}
		
		
		void OnGUI800x480()
		{
				// Drawn after the scroller (OnGUI calls this later), so the mask covers the
				// scrolled content's top region.
				GUI.DrawTexture(new Rect(0, 0, 780, 400), UICommon.loadNormalTexture(imgMask));	
		
				GUI.DrawTexture(new Rect(0, 15, 800, 50), UICommon.loadTextureInterface(txtTitle));

				if (GUI.Button(new Rect(284.0f, 329.0f, 236.0f, 49.0f), string.Empty, btnVisitSiteStyle))
				{
						Root.singletonRef.playUISound("Audio/Click_Opt6");
						// German gets its own site; every other language uses the default one.
						if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_German)
						{
							Application.OpenURL("http://de.film-promo.example");
						}
						else
						{
							Application.OpenURL("http://www.film-promo.example");
						}
				}
		}
		
		
		void OnGUI854x480()
		{
				GUI.DrawTexture(new Rect(0, 0, 834 * UICommon.wScreenScale, 400 * UICommon.hScreenScale), UICommon.loadNormalTexture(imgMask));	
		
				GUI.DrawTexture(new Rect(0, 15 * UICommon.hScreenScale, 854 * UICommon.wScreenScale, 50 * UICommon.hScreenScale), UICommon.loadTextureInterface(txtTitle));

				if (GUI.Button(new Rect(311.0f * UICommon.wScreenScale, 329.0f * UICommon.hScreenScale, 
						236.0f * UICommon.wScreenScale, 49.0f * UICommon.hScreenScale), string.Empty, btnVisitSiteStyle))
				{
						Root.singletonRef.playUISound("Audio/Click_Opt6");
						if (UICommon.currentLanguageIndex == UICommon.Language_Type.LT_German)
						{
							Application.OpenURL("http://de.film-promo.example");
						}
						else
						{
							Application.OpenURL("http://www.film-promo.example");
						}
				}
		}
		
		
		
		/// <summary>
		/// The draw order sets the layering: background, then scrolled content, then the mask,
		/// title and button from the layout method.
		/// </summary>
		public void OnGUI()
		{
				GUI.DrawTexture(new Rect(0.0f, 0.0f, UICommon.screenWidth, UICommon.screenHeight),
			                UICommon.loadNormalTexture(bkgTexture));		
				
				scrollView.OnGUI();
			
				if (UICommon.deviceType == UICommon.Device_Type.DT_800x480)
				{
						OnGUI800x480();
				}
				else
				{
						OnGUI854x480();
				}
		}
		
		
		public void Update()
		{
				scrollView.Update();
		}
}
