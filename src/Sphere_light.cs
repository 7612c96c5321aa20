using UnityEngine;

public class Sphere_light : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The object lives only as long as its animation plays, so the clip must not loop or it is
		// never destroyed.
		if(!animation.isPlaying){
			Destroy(gameObject);
		}
	}
}
