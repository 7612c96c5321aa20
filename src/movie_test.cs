using UnityEngine;

public class movie_test : MonoBehaviour {
	// Use this for initialization
	
	void Awake () 
	{
		// Plays the intro during Awake, before Start, so the scene switch only happens after the
		// film.
		Handheld.PlayFullScreenMovie("TASM_Intro.mov", Color.black, FullScreenMovieControlMode.Hidden);
	}
	void Start () {
		// Moves on to the main AR scene.
		Application.LoadLevel("singlemarker");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
