/*
 * Holds fixed display strings in string arrays and serves them by key through a Hashtable. Start
 * registers each array under a key equal to its field name. getText then returns the first entry
 * of the array stored under a key. Start must run before getText, since arrayTable stays null
 * until then and any lookup would throw a NullReferenceException. Keys whose array is empty, or
 * that were never registered, give null from getText.
 */
using UnityEngine;
using System.Collections;


public class TextTable : ScriptableObject
{
	/// <summary>
	/// Maps key strings to string[] values; filled only by Start.
	/// </summary>
	public Hashtable arrayTable;
	
	/// <summary>
	/// Each filled array has 15 identical entries, and getText reads only index 0.
	/// </summary>
	string[] txtDownload={"Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!","Click here to download it for free and bring Spider-Man to life on your phone now!"};
	
	string[] txtShareBadge1={"Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the ","Check out the "};
	string[] txtShareBadge2={" badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."," badge I unlocked in The Amazing Spider-Man Augmented Reality App."};
	/// <summary>
	/// getText("txtBadge1") returns "Target Practice", the entry at index 0.
	/// </summary>
	string[] txtBadge1={"Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice","Target Practice"};
	string[] txtBadge2={"Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack","Flip Attack"};
	/// <summary>
	/// These six arrays are empty but still registered, so getText returns null for txtBadge3
	/// through txtBadge8.
	/// </summary>
	string[] txtBadge3={};
	string[] txtBadge4={};
	string[] txtBadge5={};
	string[] txtBadge6={};
	string[] txtBadge7={};
	string[] txtBadge8={};
	
	public void Start ()
	{
		// A new table is built on each call, so running Start again does not trip Hashtable.Add's
		// exception on a duplicate key.
		arrayTable = new Hashtable();
		arrayTable.Add("txtDownload",txtDownload);
		
		arrayTable.Add("txtShareBadge1",txtShareBadge1);
		arrayTable.Add("txtShareBadge2",txtShareBadge2);
		arrayTable.Add("txtBadge1",txtBadge1);
		arrayTable.Add("txtBadge2",txtBadge2);
		arrayTable.Add("txtBadge3",txtBadge3);
		arrayTable.Add("txtBadge4",txtBadge4);
		arrayTable.Add("txtBadge5",txtBadge5);
		arrayTable.Add("txtBadge6",txtBadge6);
		arrayTable.Add("txtBadge7",txtBadge7);
		arrayTable.Add("txtBadge8",txtBadge8);
		
	}
	
	//-----------------------Interface
	
	public string getText(string key)
	{
		// A missing key makes the Hashtable indexer return null, and a value that is not a
		// string[] makes the as-cast null. Both cases, like an empty array, fall through to return
		// null.
		string[] content=arrayTable[key] as string[];
		if(content!=null && content.Length>0){
			return content[0];
		}
		return null;
	}
	
	
}
