/*
 * Lays out the four instruction images side by side in a horizontal scroll view, one screen width
 * apart.
 */
using UnityEngine;

public class InstructionScroll : MyBaseScrollView {
	
	string[] imgInstuct = new string[4];
	
	public void Start() {
		optionsSkin = (GUISkin)Resources.Load("Skins/horizontalScrollSkin");
		
		reloadTextureAboutLanguage();
	}
	
	public void reloadTextureAboutLanguage() {
		for (int i = 0; i < imgInstuct.Length; i++) {
			// Names are resolved through UICommon.getFileName on each call, so calling this again
			// refreshes imgPage1 to imgPage4.
			imgInstuct[i] = UICommon.getFileName("Instruction/imgPage" + (i+1));
		}
	}
	
	public override void showScrollView(int windowID) {
		
		Rect contentRect = new Rect(0, 0, contentSize.x, contentSize.y);
		Rect visibleRect = new Rect(0, 0, windowRect.width, windowRect.height);
		scrollPosition = GUI.BeginScrollView(visibleRect, scrollPosition, contentRect, false, false);
		
		for (int i = 0; i < imgInstuct.Length; i++) {
			// Image i starts at screenWidth times i, so the third image starts at twice the screen
			// width.
			GUI.DrawTexture(new Rect(UICommon.screenWidth * i, 0, UICommon.screenWidth, 400 * UICommon.hScreenScale), UICommon.loadTextureInterface(imgInstuct[i]));
		}
		
		GUI.EndScrollView();
	}
}
