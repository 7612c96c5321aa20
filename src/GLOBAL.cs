/*
 * Drives the AR scene for most marker numbers: it caches scene objects into STATIC and publishes
 * itself as pre_global in Awake, hides two character variants in Start, and creates the AR camera
 * on frame 5. Each later frame, while the AR page is open and STATIC.global_update_key is set,
 * Update branches on STATIC.ani_number to turn taps into animations and to report finished
 * sequences to Root. Markers 2, 3, 5 and 8 share a small state machine held in
 * STATIC.two_peoples_ani_status_number. Many steps are delayed with Invoke, so
 * function_CancelInvoke can drop every pending one at once.
 */
using UnityEngine;

public class GLOBAL : MonoBehaviour {

	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// Arms the marker-1 tap: it is set only on a frame with no touches and cleared after a
	/// successful tap, so each finger-down can start at most one attack.
	/// </summary>
	bool ani_1_key = false;

    public Transform trans_neck;
    public Transform trans_head;
    public Transform trans_head_point;

	/// <summary>
	/// Set in Awake to the latest instance; replayAnimation calls through it.
	/// </summary>
	public static GLOBAL pre_global;

	public Transform web_point;

	void Awake()
	{ 
		// Other scripts reach this instance through pre_global, so it must be assigned before any
		// of them run their Start.
		pre_global = this;

		// Debug mode is on everywhere except handheld devices.
		if (SystemInfo.deviceType==DeviceType.Handheld) {
			STATIC.debug = false;
		}else{
			STATIC.debug = true;
		}
		
		// Each lookup expects the named object, tag or component to exist in the scene; the cached
		// references are used by STATIC and by Update every frame.
		STATIC.spider_man = GameObject.Find ("spider_man");
		STATIC.Root_go = GameObject.Find("Root");
		STATIC.spider_man_1 = GameObject.Find ("spider_man_1");
		STATIC.spider_man_4 = GameObject.Find ("spider_man_4");
		STATIC.spider_man_and_enemy = GameObject.Find ("spider_man_and_enemy");
		STATIC.rendererComponents = STATIC.spider_man.GetComponentsInChildren<Renderer>();
		STATIC.rendererComponents_and_enemy = STATIC.spider_man_and_enemy.GetComponentsInChildren<Renderer>();
		STATIC.rendererComponents_spider_man_1 = STATIC.spider_man_1.GetComponentsInChildren<Renderer>();
		STATIC.rendererComponents_spider_man_4 = STATIC.spider_man_4.GetComponentsInChildren<Renderer>();
		STATIC.renderer_web_6 = GameObject.FindGameObjectWithTag("rope6").renderer;
		STATIC.renderer_web_7 = GameObject.Find("SpiderMan_rope").renderer;
		STATIC.Web_smoke_L = GameObject.Find("Web_smoke_L").particleEmitter;
		STATIC.Web_smoke_R = GameObject.Find("Web_smoke_R").particleEmitter;
		STATIC.Red_Light_R = GameObject.Find("Red_Light_R").light;
		STATIC.Red_Light_R.enabled = false;
		
		STATIC.web_point = web_point;
	}

	void Start () {
		STATIC.two_peoples_ani_status_number = 0;
		
		STATIC.global_update_key = true;
		STATIC.idle_key = false;
		STATIC.cancel_global_invoke_key = false;

		// Variants 1 and 4 start hidden until their markers show them.
		STATIC.setrenderer (STATIC.spider_man_1, false);
		STATIC.setrenderer (STATIC.spider_man_4, false);
	}

	void Update () {
		
		// The AR camera is created once, on frame 5; markers 1 and 4 raycast through it and their
		// characters become its children so they follow it.
		if (Time.frameCount==5) {
			STATIC.ARCamera =  Instantiate(Resources.Load("Prefabs/ARCamera")) as GameObject;
			STATIC.ARCamera.name = "ARCamera";
			STATIC.spider_man_1.transform.parent = STATIC.ARCamera.transform;
			STATIC.spider_man_4.transform.parent = STATIC.ARCamera.transform;
		}
		
		// Nothing below runs outside the AR page or while STATIC.global_update_key is false.
		if (Root.singletonRef.pageName != Root.PageName.PN_AR || !STATIC.global_update_key) {
			return;
		}
		
		// The head goes back to the neck every frame; case 17 moves it again while the body is
		// idle.
		if (trans_head)
        {
            trans_head.parent = trans_neck;
        }

		// A one-shot request, set by replayAnimation, consumed here by hiding the tap text.
		if (STATIC.cancel_global_invoke_key) {
			delay_hide_title();
			STATIC.cancel_global_invoke_key = false;
		}

		switch (STATIC.ani_number) {
			case 1:
				// Marker 1 accepts a tap only while idle1 plays and the variant is visible.
				if (STATIC.spider_man_1.animation.IsPlaying ("idle1") && STATIC.rendererComponents_spider_man_1[0].enabled) {
					
					if (Input.touchCount==0) {
						ani_1_key = true;
					}
					
					
					for (int i = 0; i < Input.touchCount; i++) {
						if (ani_1_key) {
							if (Input.GetTouch(i).phase==TouchPhase.Began) {
								
								if (check_touch_point(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y)) {
									
									ray = STATIC.ARCamera.camera.ScreenPointToRay(Input.GetTouch (i).position);
									if (Physics.Raycast(ray, out hit, 1000)) {
										// Only hits on wall_1 count; the web mark is placed at the
										// hit point, lifted to 0.01 in its parent's space and
										// given a random yaw, and Root is told the animation
										// finished one second later.
										if (hit.collider.name=="wall_1") {
											Invoke("delay_run_fun_onFinishAnimation", 1f);
											STATIC.web_point.position = hit.point;
											STATIC.web_point.localPosition = new Vector3(STATIC.web_point.localPosition.x, 0.01f, STATIC.web_point.localPosition.z);
											STATIC.web_point.localEulerAngles = new Vector3(90, Random.Range(0,360), 0);
											
											delay_hide_title();
											STATIC.play_ani(1, 1);
											
											ani_1_key = false;
										}
									}
									
								}
							}
						}
					}
				}
				break;
			case 4:
				if (STATIC.found_key) {
					if (!STATIC.spider_man_4.animation.isPlaying) {

						// Reacts to touches in any phase except Began, outside the excluded screen
						// areas, and not during a badge animation.
						foreach (Touch touch in Input.touches){
							if (touch.phase != TouchPhase.Began){

								if (check_touch_point(touch.position.x, touch.position.y)) {
									if (!Root.singletonRef.isPlayingBadgeAnimation) {
										
										delay_hide_title();
										Invoke("delay_run_fun_onFinishAnimation", 1.5f);
										STATIC.play_ani(4,1);
										STATIC.show_or_hide_spider_man(true, 1);
									}
								}
							}
						}
						
					}
				}
				break;
			case 6:
				if (STATIC.spider_man.animation.IsPlaying("idle6") && Input.GetMouseButtonDown(0)) {

					if (check_touch_point(Input.mousePosition.x, Input.mousePosition.y) && !Root.singletonRef.isPlayingBadgeAnimation) {
						// isTouchValid applies the same screen areas as check_touch_point, so both
						// must pass.
						if (isTouchValid (Input.mousePosition.x, Input.mousePosition.y)) {
							
							delay_hide_title();
							
							STATIC.play_ani (6, 1);
						}
					}
				}
				break;
			
			case 7:
				if (STATIC.spider_man.animation.IsPlaying("idle7")) {
					Root.singletonRef.onFinishAnimation();
				}
				break;
			
			case 17:
				if (!STATIC.spider_man.animation.isPlaying && trans_head) {

			            if (trans_head.parent != trans_head_point)
			            {
			                trans_head.parent = trans_head_point;
			            }
					
				// The head pivot faces the camera; the head is then zeroed on it with local angles
				// (0, 90, 90), since (forward + up) * 90 gives x 0, y 90, z 90.
				trans_head_point.LookAt(STATIC.ARCamera.transform);
				
					trans_head.localPosition = Vector3.zero;
					trans_head.localEulerAngles = (Vector3.forward+Vector3.up)*90;
			
				}

				break;

			case 2: case 3: case 5: case 8:
				// States: 1 while start plays after a replay; 12 when a tap came during start; 2
				// when start ended untapped and a tap is awaited; 100 while the second part plays;
				// back to 0 once it reaches idle.
				switch (STATIC.two_peoples_ani_status_number) {
				case 1:
					if (STATIC.spider_man_and_enemy.animation.IsPlaying ("start"+STATIC.ani_number)) {
						foreach (Touch touch in Input.touches){
							if (touch.phase != TouchPhase.Began) {
								if (check_touch_point(touch.position.x, touch.position.y)) {
									STATIC.two_peoples_ani_status_number = 12;
									
								}
							}
						}
						
					}else{
						
						// Leaving the start clip without a tap means the next tap has to arrive
						// during pre_idle.
						STATIC.two_peoples_ani_status_number = 2;
					}
					break;
					
				case 2: 
					if (STATIC.spider_man_and_enemy.animation.IsPlaying("pre_idle"+STATIC.ani_number)) {
						foreach (Touch touch in Input.touches){
							if (touch.phase != TouchPhase.Began && check_touch_point(touch.position.x, touch.position.y)) {
								delay_hide_title();
								STATIC.play_ani(STATIC.ani_number, 2);
								
								STATIC.two_peoples_ani_status_number = 100;
								// Leaves the touch loop only; the state is already 100, so one tap
								// plays once.
								break;
							}
						}
					}
					break;
				// A tap queued during start plays as soon as pre_idle begins, without a second
				// touch.
				case 12: 
					if (STATIC.spider_man_and_enemy.animation.IsPlaying("pre_idle"+STATIC.ani_number)) {
						
						delay_hide_title();
						STATIC.play_ani(STATIC.ani_number, 2);
						
						STATIC.two_peoples_ani_status_number = 100;
					}
					break;
				case 100:
					if (STATIC.spider_man_and_enemy.animation.IsPlaying("idle"+STATIC.ani_number)) {
						
						Root.singletonRef.onFinishAnimation();
						STATIC.two_peoples_ani_status_number = 0;
					}
					break;
				}
				break;
		}

		// This block only ever sets idle_key to true, once each marker reaches its resting state.
		if (!STATIC.idle_key) {
			switch (STATIC.ani_number) {
			case 1:
				if (STATIC.get_webs_count()!=0) {
					STATIC.idle_key = true;
				}
				break;
			case 4:
				if (STATIC.found_key) {
					STATIC.idle_key = true;
				}
				break;
			case 6:
				if (!Root.singletonRef.ifMarker6FirstAttack && STATIC.spider_man.animation.IsPlaying("idle"+STATIC.ani_number)) {
					STATIC.idle_key = true;
				}
				break;
			case 7:
				if (STATIC.rendererComponents[0].enabled) {
					if (STATIC.spider_man.animation.IsPlaying("idle7")) {
						STATIC.idle_key = true;
					}
				}
				break;
			case 2:
			case 3:
			case 5:
			case 8:
				if (STATIC.spider_man_and_enemy.animation.IsPlaying ("idle"+STATIC.ani_number)) {
					STATIC.idle_key = true;
				}
				break;
			}

		}
	}
	
	void OnGUI(){
	}
	
	/// <summary>
	/// CancelInvoke drops every pending Invoke on this component, including delayed titles and
	/// finish reports; the title is hidden only when something was pending.
	/// </summary>
	public void function_CancelInvoke () {
		if (IsInvoking()) {
			CancelInvoke();
		
			delay_hide_title();
		}
	}
		
	/// <summary>
	/// The web prefab is spawned 0.4 seconds after the side flag is set.
	/// </summary>
	public void launch_web(){
		STATIC.web_left_or_right = true;
		Invoke ("delay_launch_web", 0.4f);
	}
	
	void delay_launch_light(){
		STATIC.Red_Light_R.enabled = true;
	}
	
	void delay_launch_web(){
		Instantiate (Resources.Load ("Prefabs/web"));
	}
	
	/// <summary>
	/// Markers 1 and 4 show the tap text at once; 6 waits 2 seconds and the two-character markers
	/// 1.5 seconds.
	/// </summary>
	public void function_show_title () {
		switch (STATIC.ani_number) {
		case 1: case 4:
			Root.singletonRef.setTapTextVisible (true);
			break;
		case 6:
			Invoke("delay_show_title", 2);
			break;
		case 2: case 3: case 5: case 8:
			Invoke("delay_show_title", 1.5f);
			break;
		}
	}
	
	public void delay_show_title () {
		Root.singletonRef.setTapTextVisible (true);
	}
	
	public void delay_hide_title () {
		Root.singletonRef.setTapTextVisible (false);

	}
	
	/// <summary>
	/// _key decides whether the tap text is shown again and the hide request raised; marker 1 skips
	/// when it has no webs or attack1_R is still playing, and marker 4 always skips.
	/// </summary>
	public void replayAnimation () {
		bool _key = true;
		switch (STATIC.ani_number) {
		case 1: 
			if (STATIC.get_webs_count()==0 || STATIC.spider_man_1.animation.IsPlaying ("attack1_R")) {
				_key = false;
			}else{
				STATIC.clear_webs();
			}
			break;

		case 4: 
			_key = false;
			if (!STATIC.spider_man_4.animation.isPlaying) {
				STATIC.play_ani(STATIC.ani_number, 1);
				STATIC.show_or_hide_spider_man(true, 1);
			}else{
				_key = false;
			}
			break;
		case 6:
			STATIC.stop_ani();
			STATIC.spider_man.animation.Play("start6");
			STATIC.renderer_web_6.enabled = false;
			// The start6 clip restarts and idle6 follows it once the running clips complete.
			STATIC.spider_man.animation.PlayQueued("idle6", QueueMode.CompleteOthers);
			
			break;
			
		case 7:
			STATIC.play_ani(STATIC.ani_number, 1);
			break;
			
		
		case 2: case 3: case 5: case 8:
			// Restarts the two-character state machine in Update at state 1.
			STATIC.two_peoples_ani_status_number = 1;
			STATIC.play_ani(STATIC.ani_number, 2);
			break;
		
		case 10:
			string _find_go;
			GameObject _game_go;
			// i runs 1 and 2, reaching ImageTarget10_1 and ImageTarget10_2; a target that is
			// missing or lacks the behaviour is skipped.
			for (int i = 1; i < 3; i++) {
				_find_go = "ImageTarget10_" + i;
				_game_go = GameObject.Find(_find_go);
				
				
				if (_game_go) {
					MarkerBahaviour10 _mb10 = _game_go.GetComponent("MarkerBahaviour10") as MarkerBahaviour10;
					if (_mb10) {
						_mb10.onReplayAnimation ();
					}
				}
			}
			break;

		case 11:
			for (int i = 1; i < 3; i++) {
				_find_go = "ImageTarget11_" + i;
				_game_go = GameObject.Find(_find_go);
				
				
				if (_game_go) {
					MarkerBahaviour11 _mb11 = _game_go.GetComponent("MarkerBahaviour11") as MarkerBahaviour11;
					if (_mb11) {
						_mb11.onReplayAnimation ();
					}
				}
			}
			break;
		}

		if (_key) {
			pre_global.function_show_title();
			STATIC.cancel_global_invoke_key = true;
		}
	}
	/// <summary>
	/// The dataset is turned off, then on again 0.1 seconds later.
	/// </summary>
	public void restart_dataset () {
		STATIC.change_dataset(false);
		Invoke ("delay_start_dataset", 0.1f);
	}
	
	private void delay_start_dataset () {
		STATIC.change_dataset (true);
	}
	
	/// <summary>
	/// The character is hidden at once and Update resumes 0.1 seconds later.
	/// </summary>
	public void open_update_key () {
		STATIC.show_or_hide_spider_man (false, 1);
		Invoke ("delay_open_update_key", 0.1f);
	}
	
	private void delay_open_update_key () {
		STATIC.global_update_key = true;
	}
	
	private void delay_run_fun_onFinishAnimation () {
		Root.singletonRef.onFinishAnimation ();
	}
	
	public void delay_play_sound_two () {
		Invoke ("play_sound_two", 0.5f);
	}
	
	
	private void play_sound_two () {
		Root.singletonRef.playARSound("Audio/TASM_Spidey_"+STATIC.ani_number);
	}
	
	/// <summary>
	/// Returns false when the point lies in a top band or one of two rectangles: fixed pixels on
	/// 800x480 devices, otherwise scaled by wScreenScale and hScreenScale and measured partly from
	/// screenHeight; every other point is true.
	/// </summary>
	public bool isTouchValid (float _x, float _y) {
		
		Debug.Log(_x + "  touch point------------------------------------------------------- "+_y);
	
		Debug.Log(UICommon.wScreenScale + "----UICommon.wScreenScale-------------------" + UICommon.hScreenScale + ":" + UICommon.screenHeight);
		
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			if (_y < 76
			    || (_x>714 && _y>417)
			    || (_x>667 && _x<774 && _y> 111 && _y<159)) {
				
				Debug.Log("touch valid false return----------------------");
				return false;
				
			}
			
		}else{
			
			
			if ( _y < (120 * UICommon.hScreenScale)
			    || (_x>(741 * UICommon.wScreenScale) && _y>( UICommon.screenHeight-63 * UICommon.hScreenScale))
			    || ((_x>(694 * UICommon.wScreenScale) && _x<(801 * UICommon.wScreenScale)) && (_y> (UICommon.screenHeight-369 * UICommon.hScreenScale) && _y<(UICommon.screenHeight-321 * UICommon.hScreenScale)))
			){
				
				Debug.Log("touch valid 854");
				
				return false;
			}
			
			
		}
		
		return true;
	}
	
	/// <summary>
	/// Same areas and result as isTouchValid without the logging: _key marks a point inside an
	/// excluded area, and the method returns its inverse.
	/// </summary>
	public bool check_touch_point(float _x, float _y){
		
		bool _key = false;
		
		if (UICommon.deviceType == UICommon.Device_Type.DT_800x480) {
			
			if (_y < 76
			    || (_x>714 && _y>417)
			    || (_x>667 && _x<774 && _y> 111 && _y<159)) {
				
				
			     _key = true;
			     
			}
		}else{
			
			
			if ( _y < (120 * UICommon.hScreenScale)
			    || (_x>(741 * UICommon.wScreenScale) && _y>( UICommon.screenHeight-63 * UICommon.hScreenScale))
			    || ((_x>(694 * UICommon.wScreenScale) && _x<(801 * UICommon.wScreenScale)) && (_y> (UICommon.screenHeight-369 * UICommon.hScreenScale) && _y<(UICommon.screenHeight-321 * UICommon.hScreenScale)))
			    ){
				
				 _key = true;
			}
		}
		
		if (_key) {
			return false;
		}else{
			return true;
		}
	}
	
    private void finishBadge6Animation()
    {
        Root.singletonRef.onFinishAnimation();
    }

    /// <summary>
    /// Root is told the badge finished after the length of the object's attack6 clip.
    /// </summary>
    public void showBadge6(GameObject go)
    {
        Invoke("finishBadge6Animation", go.animation["attack6"].length);
    }

}
