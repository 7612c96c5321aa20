/*
 * Holds scene-wide state in static fields that other scripts fill in and read: model objects,
 * renderer arrays, web renderers, the current animation number and flags. Static helpers show or
 * hide the renderers of the model picked by ani_number. Others play attack clips with an idle or
 * pre_idle clip queued after them, plus sounds, or stop every model and marker-behaviour animation
 * they can find. The rest destroy or count web-tagged objects and switch the Vuforia image
 * tracker's active data set. Callers must assign the references that show_or_hide_spider_man and
 * play_ani use, because those methods use them without null checks.
 */
using UnityEngine;
using System.Collections;
using Vuforia;

public class STATIC : MonoBehaviour {
	
	public static bool debug;
	public static GameObject pre_go;
	public static GameObject Root_go;
	
	//cam
	public static GameObject ARCamera;
	
	//spiderman
	public static GameObject spider_man;
	/// <summary>
	/// spider_man_1 and spider_man_4 are used for animation numbers 1 and 4; spider_man_and_enemy
	/// takes every two-person animation.
	/// </summary>
	public static GameObject spider_man_1;
	public static GameObject spider_man_4;
	public static GameObject spider_man_and_enemy;
	
	//renderer
	public static Renderer[] rendererComponents;
	/// <summary>
	/// These arrays are picked by show_or_hide_spider_man from the people count and ani_number.
	/// </summary>
	public static Renderer[] rendererComponents_and_enemy;
	public static Renderer[] rendererComponents_spider_man_1;
	public static Renderer[] rendererComponents_spider_man_4;
	
	/// <summary>
	/// The web renderers are switched by play_ani: case 6 enables web 6, and case 7 disables web 6
	/// and enables web 7.
	/// </summary>
	public static Renderer renderer_web_6;
	public static Renderer renderer_web_7;
	
	//animation buidling
	public static  Animation ani_builds;
	
	//smoke emmiter
	public static ParticleEmitter Web_smoke_L;
	public static ParticleEmitter Web_smoke_R;
	
	//Red Light
	public static Light Red_Light_L;
	public static Light Red_Light_R;
	
	//web point transform
	public static Transform web_point;
	
	//spiderman animation number
	public static int ani_number = 0;
	public static int two_peoples_ani_status_number = 0;
	
	//key
	public static bool idle_key = false;
	public static bool web_left_or_right;
	public static bool cancel_global_invoke_key = false;
	public static bool global_update_key;
	public static bool found_key = false;
	
	
	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
		
	
	
	}
	
	//----------show or hide gameobj
	public static void show_or_hide_spider_man(bool key, int people_num){
	
		// A people_num of 1 targets the single model and 2 targets the model with enemy; any other
		// value does nothing.
		switch(people_num) {
			case 1:
	
			//create rendererComponents
			Renderer[] rendererComponents;
			// ani_number 1 and 4 use their own renderer arrays; every other value, including 6 and
			// 7, falls back to rendererComponents.
			switch(ani_number){
				case 1:
					rendererComponents = STATIC.rendererComponents_spider_man_1;
				break;
				  
				case 4:
					rendererComponents = STATIC.rendererComponents_spider_man_4;
				break;
				
				case 7:
					rendererComponents = STATIC.rendererComponents;
				break;
				
				case 6:
					rendererComponents = STATIC.rendererComponents;
				break;
				
				default:
					rendererComponents = STATIC.rendererComponents;
				break;	
			  }
			  
			  foreach (Renderer component in rendererComponents) {
				  if(key){
					  // When showing, renderers named SpiderMan_rope or tagged rope6 are left as
					  // they are, so ropes are not revealed with the body.
					  if(component.name != "SpiderMan_rope" && component.tag != "rope6")
					  component.enabled = true;
				  }else{
					  // Only the hiding path checks each renderer, so destroyed renderers are
					  // skipped instead of being touched.
					  if(component) {
						component.enabled = key;
					  }
				  }
			  }
			break;
			
			case 2:
			  foreach (Renderer component in STATIC.rendererComponents_and_enemy) {
				  if(key){
					// ani_number 3 enables every renderer; any other number leaves renderers named
					// Web_MD or web_MD as they are.
					switch(ani_number){
					case 3:
						component.enabled = true;
					break;
					default:
						if(component.name != "Web_MD" && component.name != "web_MD")
							component.enabled = true;
					break;
					}
				  }else{
					  if(component) {
						component.enabled = key;
					  }
				  }
			  }
			break;
		  }	
   }//end show hide
	
	/// <summary>
	/// The parameter ani_number hides the static field of the same name, so clip names come from
	/// the caller's value. For example, 6 gives "attack6" and "idle6".
	/// </summary>
	public static void play_ani(int ani_number, int people_num){
		idle_key = false;
		
		
		//set anination name
		string ani_play_name = "attack"+ani_number;
		if(ani_number == 1){
				//change ani_play_name
			if(web_left_or_right){
				ani_play_name = "attack"+ani_number+"_L";
			}else{
				ani_play_name = "attack"+ani_number+"_R";
			}
			ani_play_name = "attack"+ani_number+"_R";
		}
		
		string ani_idle_name = "idle"+ani_number;
		
		// Single-model animations run only when spider_man is assigned, even for cases that drive
		// spider_man_1 or spider_man_4.
		switch(people_num) {
			case 1:
				if(spider_man){
					
					//special status_key
					switch(ani_number){
						// The attack starts only while idle1 is playing, so taps during an attack
						// are ignored; PlayQueued returns the model to idle1 once the attack ends.
						case 1:		
							//check
							if(spider_man_1.animation.IsPlaying("idle1")){
							
								spider_man_1.animation.Play(ani_play_name);
								spider_man_1.animation.PlayQueued(ani_idle_name);
				
								if(GLOBAL.pre_global) {
									//Shoot web
									GLOBAL.pre_global.launch_web();
									
								}
								web_left_or_right = !web_left_or_right;
								
								//immediately change web_left_or_right
								STATIC.web_left_or_right = true;
							}
						break;
						
						// Case 4 has no idle check, so each call restarts the default clip and the
						// sound.
						case 4:
							spider_man_4.animation.Play();
							Root.singletonRef.playARSound("Audio/TASM_Swing_NO_WEB_SHOOT");
						break;
						
						// Guarded by idle6 like case 1; the showBadge6 call assumes
						// GLOBAL.pre_global is set.
						case 6:
							if(spider_man.animation.IsPlaying("idle6")) {
								spider_man.animation.Play("attack6");
								
								//enabled web 
								renderer_web_6.enabled = true;
								
								Root.singletonRef.playARSound("Audio/TASM_OnWall_WebShoot");
								
								//back to idle
								spider_man.animation.PlayQueued("idle6");
								
								GLOBAL.pre_global.showBadge6(spider_man);
								
								//first attack
								Root.singletonRef.ifMarker6FirstAttack =false;
							}
							
						break;
						
						// Case 7 has no idle guard and replaces web 6 with web 7 before the idle
						// clip is queued.
						case 7:
							spider_man.animation.Play(ani_play_name);
							renderer_web_6.enabled = false;
							renderer_web_7.enabled = true;
							
							spider_man.animation.PlayQueued(ani_idle_name);
						break;
					}
				}
			break;
		case 2:
				switch(ani_number){
					case 2:
					case 3:
					case 5:
					case 8:
						// The first call plays the intro and queues pre_idle; later calls, while
						// either is playing, play the attack. With 5, the first call gives
						// "start5", "Audio/TASM_Enemy_5" and "pre_idle5", and the next gives
						// "attack5", "Audio/TASM_Spidey_5" and "idle5".
						if(!spider_man_and_enemy.animation.IsPlaying("start"+ani_number) 
						&& 
						!spider_man_and_enemy.animation.IsPlaying("pre_idle"+ani_number)
							){
							
							spider_man_and_enemy.animation.Play("start"+ani_number);
							Root.singletonRef.playARSound("Audio/TASM_Enemy_"+ani_number);
							
							//back to pre_idle
							spider_man_and_enemy.animation.PlayQueued("pre_idle"+ani_number);
						}else{
							spider_man_and_enemy.animation.Play(ani_play_name);
							if(ani_number == 3){
								//Idea GLOVE is a bit later... delay some time to play
								GLOBAL.pre_global.delay_play_sound_two();
							}else{
								Root.singletonRef.playARSound("Audio/TASM_Spidey_"+ani_number);
							}
							spider_man_and_enemy.animation.PlayQueued(ani_idle_name);
						}
						
						
						
					break;
					// Other numbers play the attack and queue idle with no sound.
					default:
						spider_man_and_enemy.animation.Play(ani_play_name);
						spider_man_and_enemy.animation.PlayQueued(ani_idle_name);
					break;
				}
			break;
		}
	
	}//end play ani
	
	/// <summary>
	/// Stops each assigned model, then finds marker objects by name and stops their behaviours;
	/// GameObject.Find only returns active objects.
	/// </summary>
	public static void stop_ani(){
		idle_key = false;
		
		//basic action animation stop
		
		if(spider_man){
		  	spider_man.animation.Stop();    
		}
		
		if(spider_man_1){
			spider_man_1.animation.Stop();
		}
		
		if(spider_man_4){
			spider_man_4.animation.Stop();
		}
		
		if(spider_man_and_enemy){
			spider_man_and_enemy.animation.Stop();    
		}
		
		GameObject pre_go;
		
	//----------Maker9 render
		MarkerBahaviour9 markerBahaviour9 = null;
		//bookshelf
		for(int i=1;i<3;i++){
			string pre_go_name = "ImageTarget9_"+i;
			pre_go  = GameObject.Find(pre_go_name);
			if(pre_go){
				markerBahaviour9 = pre_go.GetComponent("MarkerBahaviour9") as MarkerBahaviour9;
				if(markerBahaviour9){
					markerBahaviour9.stopAnimation();
				}
			}
		}	
		
		//----------Maker10 render
		MarkerBahaviour10 markerBahaviour10 = null;
		//bookshelf
		for(int i=1;i<3;i++){
			string pre_go_name = "ImageTarget10_"+i;
			pre_go  = GameObject.Find(pre_go_name);
			if(pre_go){
				markerBahaviour10 = pre_go.GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
				if(markerBahaviour10){
					markerBahaviour10.stopAnimation();
				}
			}
		}	
		
		//----------Marker11 render
		MarkerBahaviour11 markerBahaviour11 = null;
		//bookshelf
		for(int i=1;i<3;i++){
			string pre_go_name = "ImageTarget11_"+i;
			pre_go  = GameObject.Find(pre_go_name);
			if(pre_go){
				markerBahaviour11 = pre_go.GetComponent("MarkerBahaviour11") as MarkerBahaviour11;
				if(markerBahaviour11){
					markerBahaviour11.stopAnimation();
				}
			}
		}	
		
		//----------Marker12 render
		MarkerBahaviour12 markerBahaviour12 = null;
		// Marker 12 is a single object found by the name spider_man_12.
		pre_go  = GameObject.Find("spider_man_12");
		
		if(pre_go)markerBahaviour12 = pre_go.GetComponent("MarkerBahaviour12") as MarkerBahaviour12;
		
		if(markerBahaviour12){
			markerBahaviour12.stopAnimation();
		}
		
		//----------Marker13 render
		MarkerBahaviour13 markerBahaviour13 = null;

		// i runs from 1 to 6, covering ImageTarget13_1 through ImageTarget13_6.
		for(int i=1;i<7;i++){
			string pre_go_name = "ImageTarget13_"+i;
			pre_go  = GameObject.Find(pre_go_name);
			if(pre_go){
				markerBahaviour13 = pre_go.GetComponent("MarkerBahaviour13") as MarkerBahaviour13;
				if(markerBahaviour13){
					markerBahaviour13.stopAnimation();
				}
			}
		}//for i
	}//end stop_ani
	
	/// <summary>
	/// As a coroutine it runs only through StartCoroutine; it waits half a second, then
	/// instantiates the web prefab.
	/// </summary>
	public static IEnumerator delay_launch_web(){
		yield return new WaitForSeconds(0.5f);
		Instantiate(Resources.Load("Prefabs/web"));
	}
	
	public static void setrenderer(GameObject go, bool bl){
		Renderer[] components = go.GetComponentsInChildren<Renderer>();
		// Only the first renderer's state is checked; if it already equals bl, the rest are left
		// alone. An object with no renderers is ignored.
		if(components.Length > 0 && components[0].enabled!=bl){
			foreach(Renderer com in components){
				com.enabled = bl;
			}
		}
	}
	
	public static void clear_webs(){
		//destroy all GameObjects tagged web
		GameObject[] objects = GameObject.FindGameObjectsWithTag("web");
		foreach(GameObject sphere in objects){
			Destroy(sphere);
		}
		
	}
	
	public static int get_webs_count(){
		GameObject[] objects = GameObject.FindGameObjectsWithTag("web");
		int count = objects.Length;
		return count;
	}
	
	/// <summary>
	/// The current data set is deactivated; true then activates the data set at index 0, while
	/// false passes null.
	/// </summary>
	public static void change_dataset(bool bl){
		//image recoginaztion
		ImageTracker imgTracker = (ImageTracker) TrackerManager.Instance.GetTracker(Tracker.Type.IMAGE_TRACKER);
		DataSet currDataSet = imgTracker.GetActiveDataSet(); 
		imgTracker.DeactivateDataSet(currDataSet);
		
		if(bl){
			imgTracker.ActivateDataSet(imgTracker.GetDataSet(0));
		}else{
			imgTracker.ActivateDataSet(null);
		}
	}
}//end class STATIC
