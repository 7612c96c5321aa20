/*
 * A scroll view that draws a single per-language text image, sized by contentSize, inside a
 * MyBaseScrollView window.
 */
using UnityEngine;

public class MovieInfoScroll : MyBaseScrollView 
{
		private string txtInfo;
	
		// Use this for initialization
		public void Start()
		{
				optionsSkin = (GUISkin)Resources.Load("Skins/horizontalScrollSkin");
				optionsSkin.horizontalScrollbar.fixedHeight = 0.0f;
				optionsSkin.horizontalScrollbar.fixedWidth = 0.0f;
				
				reloadTextureAboutLanguage();
		}

		public override void showScrollView(int windowID)
		{
				Rect contentRect = new Rect(0.0f, 0.0f, contentSize.x, contentSize.y);
				// The text area starts 70 scaled pixels down and uses the window's own width and
				// height.
				Rect textRect = new Rect(0.0f, 70.0f * UICommon.hScreenScale, windowRect.width, windowRect.height);
				scrollPosition = GUI.BeginScrollView(textRect, scrollPosition, contentRect, true, true);
			
				GUI.DrawTexture(new Rect(0, 0, UICommon.screenWidth, contentSize.y), 
		                UICommon.loadTextureInterface(txtInfo));
		
				GUI.EndScrollView();
		}
		
		
		/// <summary>
		/// Picks the current language's content image and returns the view to its start through
		/// resetScrollPos.
		/// </summary>
		public void reloadTextureAboutLanguage()
		{
				txtInfo = UICommon.getFileName("MovieInfo/txtContent");
			
				resetScrollPos();
		}
}
