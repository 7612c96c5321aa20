/*
 * Keeps static screen and language state and uses it to resolve texture names. collectDeviceInfo
 * should run first, since it sets deviceType and the scale factors that later lookups and layout
 * depend on. loadNormalTexture picks a resolution folder in Resources from deviceType. loadTexture
 * and getFileName add a language suffix from currentLanguageIndex. loadTextureInterface loads
 * English textures from that folder, and other languages from Root's asset bundle when one is
 * loaded, falling back to the folder.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICommon : MonoBehaviour {
	/// <summary>
	/// Holds its default value, LT_English (the first enum member), until something assigns it.
	/// </summary>
	public static Language_Type currentLanguageIndex;
	
	public static string currentLanguage="en";
	public enum Device_Type
	{
		DT_Iphone4,
		DT_Ipad2,
		DT_Ipad3,
		DT_960x540,
		DT_800x480,
		DT_854x480,
		DT_Android_Unknown,
		
		DT_Count
	}
	public static Device_Type deviceType;
	
	/// <summary>
	/// These are factors against an 854x480 base and stay 1 for both known resolutions. For
	/// example, a 1280x720 screen gives about 1.4988 and 1.5.
	/// </summary>
	public static float wScreenScale=1f;
	public static float hScreenScale=1f;
	
	/// <summary>
	/// These are defaults that hold only until collectDeviceInfo copies the real screen size.
	/// </summary>
	public static int screenWidth=854;
	public static int screenHeight=480;
	public static void collectDeviceInfo()
	{
		Debug.Log("------------  width:"+Screen.width +"  height:"+Screen.height);
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		
		wScreenScale=1;
		hScreenScale=1;
		// Only exact sizes match, so a portrait 480x854 screen goes to the unknown branch.
		if(Screen.width==854 && Screen.height==480)
		{
			deviceType=Device_Type.DT_854x480;
		}
		else if(Screen.width==800 && Screen.height==480)
		{
			deviceType=Device_Type.DT_800x480;
		}
		else
		{
			Debug.Log("unknown device resolution----------------");
			wScreenScale=screenWidth/854f;
			hScreenScale=screenHeight/480f;
			deviceType=Device_Type.DT_Android_Unknown;
		}
		Debug.Log("------------  width:"+Screen.width +"  height:"+Screen.height+"   w scale:"+wScreenScale+"   h scale:"+hScreenScale);
	}
	
	
	/// <summary>
	/// Every device type other than DT_800x480 uses the 854x480 folder, including unknown
	/// resolutions. Resources.Load returns null when nothing exists at that path.
	/// </summary>
	public static Texture2D loadNormalTexture(string name)
	{
		if(deviceType==Device_Type.DT_800x480)
		{
			name="800x480/"+name;
		}
		else
		{
			name="854x480/"+name;
		}
		
		return (Texture2D)Resources.Load(name);
	}
	public static Texture2D loadTextureInterface(string name)
	{
		
		if(currentLanguageIndex==Language_Type.LT_English)
		{
			if(deviceType==Device_Type.DT_800x480)
			{
				name="800x480/"+name;
			}
			else
			{
				name="854x480/"+name;
			}
			
			return (Texture2D)Resources.Load(name);
		}
		
		
		Texture2D texture=null;
		
		// The bundle lookup uses the bare name without any resolution folder.
		if(Root.singletonRef.hasBundleData)
		{
			texture=(Texture2D)Root.singletonRef.myLoadedAssetBundle.Load(name);
		}
		// When the bundle has no such texture, or none is loaded, the name goes through the
		// resolution-folder lookup instead.
		if(texture==null)
		{
			name.Remove(name.Length-3,3);
			texture=loadNormalTexture(name);
		}
		
		return texture;
	}
	public static Texture2D loadTexture(string name)
	{
		Texture2D texture=null;
		string initialString=name;
		string[] splitName=name.Split('/');
		
		
		// For other languages, any folder path is dropped and only the part after the last '/' is
		// kept. For example, "menu/start" becomes "start", so French looks up "start_fr".
		if(currentLanguageIndex!=Language_Type.LT_English)
		{
			name=splitName[splitName.Length-1];
		}
		
		// A value with no case here, such as LT_Count, leaves texture null, so it drops to the
		// fallback below.
		switch(currentLanguageIndex)
		{
		case Language_Type.LT_English:
			texture=loadTextureInterface(name);
			break;
		case Language_Type.LT_LASpanish:
			texture=loadTextureInterface(name+"_es");
			break;
			
		case Language_Type.LT_CSpanish:
			texture=loadTextureInterface(name+"_cs");
			break;
		case Language_Type.LT_Portuguese:
			texture=loadTextureInterface(name+"_pt");
			break;
		case Language_Type.LT_German:
			texture=loadTextureInterface(name+"_de");
			break;
		case Language_Type.LT_French:
			texture=loadTextureInterface(name+"_fr");
			break;
		case Language_Type.LT_Italian:
			texture=loadTextureInterface(name+"_it");
			break;
		case Language_Type.LT_Japanese:
			texture=loadTextureInterface(name+"_jp");
			break;
			
		case Language_Type.LT_Korean:
			texture=loadTextureInterface(name+"_ko");
			break;
		case Language_Type.LT_ChineseSimple:
			texture=loadTextureInterface(name+"_chs");
			break;
		case Language_Type.LT_ChineseTradition:
			texture=loadTextureInterface(name+"_cht");
			break;
		case Language_Type.LT_Russian:
			texture=loadTextureInterface(name+"_ru");
			break;
			
		case Language_Type.LT_Dutch:
			texture=loadTextureInterface(name+"_nl");
			break;
			
		case Language_Type.LT_Swedish:
			texture=loadTextureInterface(name+"_sv");
			break;
			
		case Language_Type.LT_Danish:
			texture=loadTextureInterface(name+"_da");
			break;	
		}
		// The fallback uses the full original path, folder included, through the resolution
		// folder.
		if(texture==null)
		{
			initialString.Remove(initialString.Length-3,3);
			texture=loadNormalTexture(initialString);
		}
		
		
		return texture;
	}
	/// <summary>
	/// Builds the same suffixed name that loadTexture looks up, but loads nothing. Its suffix table
	/// must match the one in loadTexture.
	/// </summary>
	public static string getFileName(string name)
	{
		string[] splitName=name.Split('/');
		
		if(currentLanguageIndex!=Language_Type.LT_English)
		{
			name=splitName[splitName.Length-1];
		}
		
		switch(currentLanguageIndex)
		{
		case Language_Type.LT_English:
			break;
		case Language_Type.LT_LASpanish:
			name+="_es";
			break;
			
		case Language_Type.LT_CSpanish:
			name+="_cs";
			break;
		case Language_Type.LT_Portuguese:
			name+="_pt";
			break;
		case Language_Type.LT_German:
			name+="_de";
			break;
		case Language_Type.LT_French:
			name+="_fr";
			break;
		case Language_Type.LT_Italian:
			name+="_it";
			break;
		case Language_Type.LT_Japanese:
			name+="_jp";
			break;
			
		case Language_Type.LT_Korean:
			name+="_ko";
			break;
		case Language_Type.LT_ChineseSimple:
			name+="_chs";
			break;
		case Language_Type.LT_ChineseTradition:
			name+="_cht";
			break;
		case Language_Type.LT_Russian:
			name+="_ru";
			break;
		case Language_Type.LT_Dutch:
			name+="_nl";
			break;
		case Language_Type.LT_Swedish:
			name+="_sv";
			break;
		case Language_Type.LT_Danish:
			name+="_da";
			break;
		}
		
		return name;
	}
	
	
	public enum Language_Type
	{
		LT_English,
		LT_LASpanish,
		LT_CSpanish,
		LT_Portuguese,
		LT_German,
		LT_French,
		LT_Italian,
		LT_Japanese,
		LT_Korean,
		LT_ChineseSimple,
		LT_ChineseTradition,
		LT_Russian,
		LT_Dutch,
		LT_Swedish,
		LT_Danish,
		LT_Count
	}
}
