/*
 * Draws a full-screen debug panel whose buttons return to the mission page, lock or unlock all
 * badges through Root.initPlayerPrefs, log out of Facebook, or mark the instruction page as unread
 * again.
 */
using UnityEngine;

public class DebugPage : ScriptableObject {
	
	Texture2D bkgTexture;
	
	public void Start() {
		bkgTexture = UICommon.loadTexture("AR/whiteMask");
		
	}
	
	public void OnGUI() {
		GUI.DrawTexture( new Rect(0, 0, UICommon.screenWidth,UICommon.screenHeight), bkgTexture);
		
		if (GUI.Button(new Rect(0,0,100,50), "Back")) {
			Root.singletonRef.pageName = Root.PageName.PN_Mission;
		}
		if (GUI.Button(new Rect(100,70,200,50), "Lock All Badges")) {
			// True here and false from the unlock button below.
			Root.singletonRef.initPlayerPrefs( true);	
		}
		if (GUI.Button(new Rect(100,140,200,50), "Unlock All Badges")) {
			Root.singletonRef.initPlayerPrefs( false);
		}
		if (GUI.Button(new Rect(100,210,200,50), "facebook logout")) {
			FacebookAndroid.logout();
		}
		if (GUI.Button(new Rect(100,280,200,50), "reset instruction page")) {
			Root.singletonRef.isFirstTimeReadInstruction = true;
		}
		
	}

}
