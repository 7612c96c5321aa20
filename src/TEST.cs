using UnityEngine;

public class TEST : MonoBehaviour {

	public Transform trans;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	// Copies trans's position every frame and logs it; trans must be assigned or this throws each
	// frame.
	transform.position = trans.position;
	Debug.Log("position-------------     "+transform.position);
	
	}
}
