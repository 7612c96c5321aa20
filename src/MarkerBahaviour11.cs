/*
 * Runs a marker-triggered swing sequence with the same detect, replay and camera-tracking flow as
 * MarkerBahaviour10. Detection picks Mark_11 or Mark_11_2, holds the first Tour frame, and after
 * two seconds starts Tour, Idle, sound and the tap prompt. A tap above the bottom 120 pixels plays
 * Swing with a second sound and stops camera tracking. One second before the swing ends, the
 * replay button is shown and the finish callback runs. canInvolk lets stopAnimation block a
 * delayed start that has already been scheduled.
 */
using UnityEngine;

public class MarkerBahaviour11 : MonoBehaviour {
	protected GameObject spiderman;
	protected int lastDir;
	protected int currentDir;
	protected bool isActive;
	protected bool haveSwing;
	/// <summary>
	/// Cleared by stopAnimation and set again by onDetectMarker; finishStartAnimation does nothing
	/// while it is false.
	/// </summary>
	private bool canInvolk = true;
	private bool canFadeIn;
	private float fadeInAlpha = 1;
	void Start () {
	}
	public void onDetectMarker(){
		if(Root.singletonRef.currentMarkerName == "011_Marker11_Poster_v02"){
			spiderman = GameObject.Find("Mark_11");
		}else{
			spiderman = GameObject.Find("Mark_11_2");
		}
		
		Root.singletonRef.showReplayButton = false;
		lastDir = 0;
		currentDir = 0;
		// Update stays idle during the two-second pose until finishStartAnimation sets this true.
		isActive = false;
		haveSwing = false;
		// Evaluates to 0, the first frame of Tour.
		gotoFrameAnimation("Tour",0 / 100.0f);
		Invoke("finishStartAnimation",2f);
		
		canInvolk = true;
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
	/// time is a fraction of clip length; e.g. 0.25 on an 8 s clip samples 2 s. Sampling with the
	/// state briefly enabled applies one pose and leaves nothing playing.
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
		if(!canInvolk){
			return;
		}
		spiderman.animation.Play("Tour");
		// PlayNow starts Idle without waiting for the queue.
		spiderman.animation.PlayQueued("Idle", QueueMode.PlayNow);
		Root.singletonRef.playARSound("Audio/TASM_AR_anim11_Part1");
		lastDir = 0;
		currentDir = 0;
		isActive = true;
		haveSwing = false;
		Root.singletonRef.setTapTextVisible(true);
	}
	public void onLoseMarker(){
		stopAnimation();
		isActive = false;
		haveSwing = false;
		lastDir = 0;
		canFadeIn = false;
		currentDir = 0;
	}
	
	public void onReplayAnimation(){
		Debug.Log("onReplayAnimatio");
		Renderer[] spiderman_rs = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in spiderman_rs){
			Debug.Log(r.name+"   "+r.tag);
			if(r.tag == "fade in"){
				gotoFrameAnimation("Tour", 0f);
				fadeInAlpha = 0;
				Color c = r.material.color;
				c.a = fadeInAlpha;
				r.material.color = c;
			}else if( r.tag == "fade in hide"){
				r.enabled = false;
			}
		}
		
		Invoke("startFadeIn",1f);
	}
	
	void startFadeIn (){
		canFadeIn = true;
	}	
	/// <summary>
	/// Scheduled from the tap; shows replay and reports completion in one step.
	/// </summary>
	void finishSwing(){
		STATIC.idle_key = true;
		Root.singletonRef.showReplayButton = true;
		Root.singletonRef.onFinishAnimation();
	}
	// Update is called once per frame
	void Update () {
		// Covers the fade as well, so a replay only progresses while the sequence is active.
		if(!isActive) return;

		if(canFadeIn){
			// 0.5 per second: a fade starting at 0 finishes in about two seconds.
			fadeInAlpha += Time.deltaTime * 0.5f;
			
			if(fadeInAlpha > 1 ){
				fadeInAlpha = 1;
				canFadeIn = false;
				// Restarts detection, which sets isActive false again until the delayed start;
				// this frame still finishes applying alpha 1 below.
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
					// Hidden renderers reappear only at full opacity.
					if(fadeInAlpha >= 1){
						r.enabled = true;
					}
					
				}
			}
		}
		if  (Input.GetMouseButtonDown(0)){
			// Ignores taps in the bottom 120 screen pixels and any tap after the first swing.
			if(Input.mousePosition.y > 120f && !haveSwing){

				haveSwing = true;
				spiderman.animation.Play("Swing");
				// Fires one second before the Swing clip ends.
				Invoke("finishSwing",spiderman.animation["Swing"].length - 1.0f);
				Root.singletonRef.setTapTextVisible(false);
				Root.singletonRef.playARSound("Audio/TASM_AR_anim11_Part2");
			}
		}

		// Left null after the swing, which skips all camera tracking below.
		GameObject camera = null;
		if(!haveSwing){
			camera = GameObject.Find("ARCamera");
		}
		
		if(camera != null){
			
			
			
			// Camera x above 0.5 gives -1, below -0.5 gives 1, otherwise 0; e.g. x = -0.9 yields
			// 1.
			if(camera.transform.position.x > 0.5f){
				currentDir = -1;
			}else if(camera.transform.position.x < -0.5f){
				currentDir = 1;
			}else{
				currentDir = 0;
			}
			
			// Turn clips play only on a change of side, not every frame.
			if(currentDir != lastDir){
				if(currentDir == -1){
					spiderman.animation.Stop();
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
					if(lastDir == -1){
						spiderman.animation.Play("LeftReturn");
					}else if(lastDir == 1){
						spiderman.animation.Play("RightReturn");
					}
					spiderman.animation.PlayQueued("Idle",QueueMode.PlayNow);
					
				}
			}
			
			
			// Stored so the next frame compares against this one.
			lastDir = currentDir;
		}
	}
	
	
	public void stopAnimation(){
		// Blocks a finishStartAnimation call that fires after the marker is lost.
		canInvolk = false;
		iTween.Stop();
		CancelInvoke ();

		isActive = false;
		// spiderman is unset until the first onDetectMarker.
		if(spiderman){
			spiderman.animation.Stop();
		}
	}
}
