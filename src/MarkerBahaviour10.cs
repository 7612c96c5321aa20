/*
 * Runs a marker-triggered character sequence. On detection it picks one of two scene objects by
 * the current marker name, holds it on the first frame of "Tour", and two seconds later plays Tour
 * then Idle with sound and shows a tap prompt. While active, Update turns the character left or
 * right to follow the AR camera's x position until a tap starts the climb, which later unlocks a
 * badge and shows the replay button. Replay fades tagged renderers in from transparent and
 * restarts the sequence; losing the marker cancels pending invokes, sound and animation.
 */
using UnityEngine;

public class MarkerBahaviour10 : MonoBehaviour {

	GameObject spiderman;
	/// <summary>
	/// Direction codes: -1 looking left, 1 looking right, 0 centred; lastDir holds the previous
	/// frame's code so turns fire only on a change.
	/// </summary>
	int lastDir;
	int currentDir;
	bool isActive;
	/// <summary>
	/// Once set, taps are ignored and camera tracking stops.
	/// </summary>
	bool haveClimb;
	private bool canFadeIn;
	private float fadeInAlpha = 1;
	void Start () {
		
	}
	public void onDetectMarker(){

		// Only this exact name selects Animation_10; any other marker uses Animation_10_2.
		if(Root.singletonRef.currentMarkerName == "010_Marker10_Poster_v01"){
			spiderman = GameObject.Find("Animation_10");
		}else{
			spiderman = GameObject.Find("Animation_10_2");
		}
		// Holds the pose at the clip start during the two-second delay.
		gotoFrameAnimation("Tour", 0f);
		Invoke("finishStartAnimation",2f);
		Root.singletonRef.showReplayButton = false;
		
		// Resets alpha to opaque so a replay fade cut short does not leave renderers half
		// transparent.
		canFadeIn = false;
		fadeInAlpha = 1f;
		Renderer[] spiderman_rs = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in spiderman_rs){
			if(r.tag == "fade in"){
				Color c = r.material.color;
				c.a = fadeInAlpha;
				r.material.color = c;
			}
		}
		
	}
	
	/// <summary>
	/// time is a fraction of the clip length, e.g. 0.5 on a 4 s clip samples 2 s. Enabling the
	/// state, sampling and disabling it again applies that one pose without leaving the clip
	/// playing.
	/// </summary>
	public void gotoFrameAnimation(string currentAnimation, float time){
		spiderman.animation.Play(currentAnimation);
		spiderman.animation.Stop();
		spiderman.animation[currentAnimation].time = spiderman.animation[currentAnimation].length * time;
		spiderman.animation[currentAnimation].enabled = true;
		spiderman.animation.Sample();
		spiderman.animation[currentAnimation].enabled = false;				
	}
	
	void finishStartAnimation(){
		spiderman.animation.Play("Tour");
		spiderman.animation.PlayQueued("Idle");
		Root.singletonRef.playARSound("Audio/TASM_AR_anim10_Part1");
		isActive = true;
		lastDir = 0;
		currentDir = 0;
		haveClimb = false;
		Root.singletonRef.setTapTextVisible(true);
	}
	
	/// <summary>
	/// Scheduled two seconds after the tap, independent of when the climb ends.
	/// </summary>
	void unlockBadge(){
		Root.singletonRef.onFinishAnimation();
	}
	
	public void onLoseMarker(){
		stopAnimation();
		isActive = false;
		haveClimb = false;
		canFadeIn = false;
	}
	
	public void onReplayAnimation(){
		
		Renderer[] spiderman_rs = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in spiderman_rs){
			Debug.Log(r.name+"   "+r.tag);
			if(r.tag == "fade in"){
				// Runs once per tagged renderer, so the character is held on frame 0 before the
				// fade starts.
				gotoFrameAnimation("Tour", 0f);
				fadeInAlpha = 0;
				Color c = r.material.color;
				c.a = fadeInAlpha;
				r.material.color = c;
			}else if( r.tag == "fade in hide"){
				r.enabled = false;
			}
		}
		
		// Renderers stay hidden or transparent for one second before alpha starts rising.
		Invoke("startFadeIn",1f);
	}
	
	void startFadeIn (){
		canFadeIn = true;
	}	
	
	void finishClimb(){
		
		STATIC.idle_key = true;
		Root.singletonRef.showReplayButton = true;
	}
	// Update is called once per frame
	void Update () {
		
		// Fade, taps and tracking all wait for finishStartAnimation.
		if(!isActive) return;
		
		if(canFadeIn){
			// Rises 0.5 per second, so a fade from 0 reaches 1 after about two seconds.
			fadeInAlpha += Time.deltaTime * 0.5f;
			
			if(fadeInAlpha > 1 ){
				fadeInAlpha = 1;
				canFadeIn = false;
				// At full alpha the whole start sequence is run again.
				onDetectMarker();
			}
			
			Renderer[] spiderman_rs = GetComponentsInChildren<Renderer>();
			foreach(Renderer r in spiderman_rs){
				Debug.Log(r.name+"   "+r.tag);
				if(r.tag == "fade in"){
					Color c = r.material.color;
					c.a = fadeInAlpha;
					r.material.color = c;
				}else if( r.tag == "fade in hide"){
					// Hidden renderers come back only once the fade is complete.
					if(fadeInAlpha >= 1){
						r.enabled = true;
					}
				}
			}
		}
		
		if  (Input.GetMouseButtonDown(0)){
			// Taps in the bottom 120 pixels of the screen are ignored.
			if(Input.mousePosition.y > 120f){
				if(!haveClimb){
					Root.singletonRef.setTapTextVisible(false);
					haveClimb = true;
					spiderman.animation.CrossFade("Climb", 0.1f);
					// finishClimb runs when the Climb clip ends.
					Invoke("finishClimb",spiderman.animation["Climb"].length);
					Invoke("unlockBadge",2f);
				}
				
			}
		}
		
		if(!haveClimb){
			GameObject camera = GameObject.Find("ARCamera");
			
			if(camera != null){
				
				// Camera x beyond ±0.5 picks a side: x = 0.8 gives -1 (left), x = -0.7 gives 1, x
				// = 0.2 gives 0.
				if(camera.transform.position.x > 0.5f){
					currentDir = -1;
				}else if(camera.transform.position.x < -0.5f){
					currentDir = 1;
				}else{
					currentDir = 0;
				}
				
				if(currentDir != lastDir){
					if(currentDir == -1){
						spiderman.animation.Stop();
						// Coming straight from the right side, the right return plays before
						// turning left.
						if(lastDir == 1){
							spiderman.animation.Play("RightReturn");
							
						}else{
							
						}
						spiderman.animation.PlayQueued("LookLeft");
						spiderman.animation.PlayQueued("LeftIdle",QueueMode.PlayNow);
						
					}else if(currentDir == 1){
						spiderman.animation.Stop();
						if(lastDir == -1){
							spiderman.animation.Play("LeftReturn");
						}
						spiderman.animation.PlayQueued("LookRight");
						spiderman.animation.PlayQueued("RightIdle",QueueMode.PlayNow);
						
					}else{
						// Back to centre: undo whichever side was active, then idle.
						if(lastDir == -1){
							spiderman.animation.Play("LeftReturn");
						}else if(lastDir == 1){
							spiderman.animation.Play("RightReturn");
						}
						spiderman.animation.PlayQueued("Idle",QueueMode.PlayNow);
						
					}
				}
				
				
				lastDir = currentDir;
			}
		}
		
	}
	
	
	public void stopAnimation(){
		iTween.Stop();
		// Cancels every pending Invoke on this component, including the start, climb, badge and
		// fade timers.
		CancelInvoke ();
		Root.singletonRef.stopSound();
		isActive = false;
		// spiderman is only assigned in onDetectMarker, so it can be unset here.
		if(spiderman){
			spiderman.animation.Stop();
		}
	}
}
