/*
 * Runs the marker-12 sequence, where a character attached to a movable root crawls over building
 * walls toward taps. onDetectMarker resets it and snaps the root to the wall closest to the AR
 * camera; onLoseMarker parks it at the top wall. A tap on another wall picks one of four direction
 * markers, and Update turns the root through turn clips before the move clip translates it
 * forward. Trigger colliders end the walk: trigger_box swaps the child to an over-edge pivot,
 * which Update then converts into a new root position, and trigger_stop halts everything and may
 * report completion to Root.
 */
using System.Collections;
using UnityEngine;

public class MarkerBahaviour12 : MonoBehaviour {

	/// <summary>
	/// Pending turn sequence ("back", "left", "right", or empty); "top" starts moving directly and
	/// has no follow-up.
	/// </summary>
	string cur_ani;

	private string str;
	private Transform pre_transform;
	
	Ray ray;
	RaycastHit hit;
	
	string sound_name;

	public Transform[] building_walls;

	ArrayList direction;
	
	/// <summary>
	/// For "back": 1 while the first left turn plays, 2 while the second plays, 0 otherwise.
	/// </summary>
	private int back_status;

	public bool isActive = false;
	
	public GameObject child;
	
	public Transform transform_top_wall;
	
	public Transform transform_over_point;
	public Transform transform_move_point;
	public Transform transform_left_point;
	public Transform transform_right_point;
	
	/// <summary>
	/// Stops trigger_box from firing again until trigger_stop clears it.
	/// </summary>
	private bool over_eadge = false; //是否过超出边缘
	
	/// <summary>
	/// Set only by a tap, so trigger_stop reports completion only for a walk the user started.
	/// </summary>
	bool firstTouch = true;
	
	void Start() {
		firstTouch = false;
		sound_name = "TASM_AR_anim12";
		
		cur_ani = string.Empty;
		
		direction = new ArrayList();

		// Direction markers are found by child name; get_nearest_direction returns these names,
		// which the tap switch matches.
		direction.Add(this.transform.Find("top"));
		direction.Add(this.transform.Find("back"));
		direction.Add(this.transform.Find("left"));
		direction.Add(this.transform.Find("right"));
		direction.TrimToSize();
	}
	
	public void onDetectMarker()
	{
		check_shot_back();

		isActive = true;

		Root.singletonRef.setTapTextVisible(true);
	}
	
	public void onLoseMarker()
	{
		if (Root.singletonRef) {
			Root.singletonRef.stopSound();
		}
		
		this.transform.position = transform_top_wall.position;
		this.transform.rotation = transform_top_wall.rotation;
		
		// The child goes back under the move pivot at zero offset, the arrangement Update treats
		// as normal walking.
		child.transform.parent = transform_move_point;
		child.transform.localEulerAngles = Vector3.zero;
		child.transform.localPosition = Vector3.zero;
		
		isActive = false;
	}
	
	/** 检测距离最近的面 **/
	public void check_shot_back () {
		cur_ani = string.Empty;
		back_status = 0;
		over_eadge = false;
		
		
		//reset
		child.transform.parent = transform_move_point;
		child.transform.localEulerAngles = Vector3.zero;
		child.transform.localPosition = Vector3.zero;
		
		set_child_to_nearest_wall ();
	}
	
	public void stopAnimation()
	{
		child.animation.Stop();
	}

	void Update() {
		if (STATIC.global_update_key == false) {
			return;
		}

		if (!isActive)
		{
			return;
		}
		
		// While moving, the root advances 4 units per second; if the child has been moved to the
		// over-edge pivot, the root jumps there instead and the child is attached to the move
		// pivot again, so walking continues past the edge.
		if (child.animation.IsPlaying("move")) {
			if (child.transform.IsChildOf(transform_move_point)) {
				transform.Translate(Vector3.forward*Time.deltaTime*4);
			}else{
				this.transform.position = transform_over_point.position;
				this.transform.rotation = transform_over_point.rotation;
				
				child.transform.parent = transform_move_point;
				child.transform.localEulerAngles = Vector3.zero;
				child.transform.localPosition = Vector3.zero;
			}
		}
		
		switch (cur_ani)
		{
			case "back":
				switch (back_status) {
				// A back turn is two left turns: this plays the second after the first ends, then
				// state 2 starts the move.
				case 1:
					if (!child.animation.IsPlaying("left"))
					{
						this.transform.rotation = transform_left_point.rotation;
						child.animation.Play("left");
						Root.singletonRef.playARSoundLoop(sound_name);
						back_status = 2;
					}
					break;
				case 2:
					if (!child.animation.IsPlaying("left"))
					{
						this.transform.rotation = transform_left_point.rotation;
						child.animation.Play("move");
						Root.singletonRef.playARSoundLoop(sound_name);
						back_status = 0;
						cur_ani = string.Empty;
					}
					break;
				}
				break;
			case "left":
			
				if (!child.animation.IsPlaying("left"))
				{
					this.transform.rotation = transform_left_point.rotation;
					child.animation.Play("move");
					Root.singletonRef.playARSoundLoop(sound_name);
					cur_ani = string.Empty;
				}
				break;
			case "right":
				if (!child.animation.IsPlaying("right"))
				{
					this.transform.rotation = transform_right_point.rotation;
					child.animation.Play("move");
					Root.singletonRef.playARSoundLoop(sound_name);
					cur_ani = string.Empty;
				}
				break;
		}

		// Taps count only while no clip plays, so a turn or move cannot be interrupted.
		if (!child.animation.isPlaying && Input.GetMouseButtonDown(0)) {
			Root.singletonRef.setTapTextVisible(false);

			ray = STATIC.ARCamera.camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 10000)) {
				// Walls within 2 units of the root are ignored, so the current wall cannot be
				// picked.
				if (hit.collider.name=="building_wall" && Vector3.Distance(hit.transform.position, this.transform.position)>2) {
					firstTouch = true;
					switch (get_nearest_direction(hit.transform.position)) {
					case "top":
						cur_ani = "top";
						child.animation.Play("move");
						Root.singletonRef.playARSoundLoop(sound_name);
						break;
					case "back":
						cur_ani = "back";
						child.animation.Play("left");
						Root.singletonRef.playARSoundLoop(sound_name);
						back_status = 1;
						break;
					case "left":
						cur_ani = "left";
						child.animation.Play("left");
						Root.singletonRef.playARSoundLoop(sound_name);
						break;
					case "right":
						cur_ani = "right";
						child.animation.Play("right");
						Root.singletonRef.playARSoundLoop(sound_name);
						break;
					}
					
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		if (other.name=="trigger_box" && !over_eadge) {
			// The child is placed on the over-edge pivot 0.65 above its origin; move is queued to
			// fade in after over_eadge.
			if (!child.animation.IsPlaying("over_eadge")) {
				child.animation.Play("over_eadge");
				
				over_eadge = true;

				Root.singletonRef.playARSoundLoop(sound_name);
				child.animation.CrossFadeQueued("move");
				
				child.transform.parent = transform_over_point;
				child.transform.localEulerAngles = Vector3.zero;
				child.transform.localPosition = new Vector3(0,0.65f,0);
			}
		}else if (other.name=="trigger_stop"){
			
			// The root stops at the trigger's position and the child returns to zero offset.
			this.transform.position = other.transform.position;
			
			child.transform.localEulerAngles = Vector3.zero;
			child.transform.localPosition = Vector3.zero;

			Root.singletonRef.stopSound();
			
			child.animation.Stop();
			
			over_eadge = false;
			
			

			if (firstTouch) {
				firstTouch = false;
				Root.singletonRef.onFinishAnimation();
			}

		}
	}

	/// <summary>
	/// Picks the marker nearest to point; only distances under 1000 count, and if none is closer
	/// the previous result held in str is returned.
	/// </summary>
	private string get_nearest_direction(Vector3 point){
		float s = 1000;
		float ss;
		foreach (Transform _transform in direction) {
			ss = Vector3.Distance(point, _transform.position);
			if (ss<s) {
				str = _transform.name;
				s = ss;
			}
		}
		return str;
	}
	
	private void set_child_to_nearest_wall () {

		child.animation.Play("reset");
		
		float _distance;
		// Only walls within 100000 of the camera count; with an empty array the root stays where
		// it is.
		float s = 100000;
		pre_transform = null;
		
		foreach (Transform _transform in building_walls) {
			_distance = Vector3.Distance(STATIC.ARCamera.transform.position, _transform.position);
			if (_distance<s) {
				pre_transform = _transform;
				s = _distance;
			}
		}

		if (pre_transform!=null) {
			this.transform.position = pre_transform.position;
			this.transform.rotation = pre_transform.rotation;
		}
	}
}
