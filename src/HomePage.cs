/*
 * Draws the home screen background and logo; Start resolves the file names once, and OnGUI loads
 * the textures by name on every pass.
 */
using UnityEngine;

public class HomePage : ScriptableObject {
	
	string bkgTexture;
	string imgLogo;
	
	public void Start() {
	
		bkgTexture = UICommon.getFileName("Home/bkgHome");
		imgLogo = UICommon.getFileName("Home/imgLogo");
		
	}
	
	public void OnGUI() {
		GUI.DrawTexture(new Rect(0,0,UICommon.screenWidth,UICommon.screenHeight),UICommon.loadNormalTexture(bkgTexture));
		
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			GUI.DrawTexture(new Rect(203,316,398,73),UICommon.loadNormalTexture(imgLogo));
		} else {
			// The 800-wide x of 203 is moved right by 27, then every value is scaled.
			GUI.DrawTexture(new Rect(230 * UICommon.wScreenScale,316 * UICommon.hScreenScale,398 * UICommon.wScreenScale,73 * UICommon.hScreenScale),UICommon.loadNormalTexture(imgLogo));
		}
		
	}
}
