/*
 * Moves a web object from a launch point toward STATIC.web_point and plays a short effect
 * sequence. Start places it at the left or right launch point depending on
 * STATIC.web_left_or_right. On the left it also starts the left smoke and parents a light prefab,
 * kept in STATIC.pre_go, to the launch point. Update steps the object toward the target each
 * frame, then snaps it there and schedules its destruction.
 */
using UnityEngine;

public class web : MonoBehaviour {
	
	/// <summary>
	/// Stays true while the web is still travelling.
	/// </summary>
	private bool key;
	private float dis;						//web和web_point的距离；
	private GameObject go;
	private int frame_number;
	// Use this for initialization
	void Start () {
		key=true;
		frame_number=0;
		if(STATIC.web_left_or_right==false)
		{
			STATIC.Web_smoke_L.emit=true;
			transform.position=(GameObject.Find("web_launch_point_L")).transform.position;
			transform.rotation=(GameObject.Find("web_launch_point_L")).transform.rotation;

			STATIC.pre_go = Instantiate(Resources.Load("Prefabs/Sphere_light"),transform.position, transform.rotation ) as GameObject;
			STATIC.pre_go.transform.parent=(GameObject.Find("web_launch_point_L")).transform;
		}
		else
		{
			transform.position=(GameObject.Find("web_launch_point_R")).transform.position;
			transform.rotation=(GameObject.Find("web_launch_point_R")).transform.rotation;
			
		}
		transform.localScale=Vector3.one*Random.Range(1.0f,2.0f);
		

	}
	void Update () 
	{
		// Counts Update calls, not time. Frame 0 does nothing, and frames 1 to 5 each trigger one
		// effect.
		if(frame_number<6)
		{
			switch(frame_number)
			{
			case 1:STATIC.Red_Light_R.enabled=true;break;
			// The integer overload of Random.Range excludes its upper bound, so the clip is
			// Shooter1 to Shooter7.
			case 2:Root.singletonRef.playARSound("Audio/Shooter"+(Random.Range(1,8)));break;
			case 3:STATIC.Web_smoke_R.emit=true;break;
			case 4:STATIC.Red_Light_R.enabled=false;break;
			case 5:STATIC.Web_smoke_R.emit=false;break;

			}
			frame_number++;
		}
		
		if(key)
		{
			dis=Vector3.Distance(transform.position,STATIC.web_point.position);	//web和web_point的距离；
			// The web moves a fixed 0.2 units per frame, so a target 5 units away is reached in
			// about 20 frames.
			if(dis>1.0f)
			{
				transform.LookAt(STATIC.web_point.position);
				transform.Translate(Vector3.forward*0.2f);
			}
			else
			{

				transform.position=STATIC.web_point.position;
				transform.rotation=STATIC.web_point.rotation;

				// Clearing key stops all further movement, and the snapped web stays in place for
				// 60 seconds.
				Destroy(gameObject,60f);
				key=false;
			}
		}
	}
	void colse_Web_smoke()
	{
		if(STATIC.web_left_or_right==false)
		{
			STATIC.Web_smoke_L.emit=false;

		}
		else
		{
			STATIC.Red_Light_R.enabled=false;

		}
	}
	

}
