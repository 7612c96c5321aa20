/*
 * Registers this component as a tracker event handler with the QCARBehaviour on its object; the
 * update callback does nothing.
 */
using UnityEngine;

//extend 
using Vuforia;
public class TrackerEventHandler : MonoBehaviour, ITrackerEventHandler {
	
	// Use this for initialization
	void Start () {
	
		QCARBehaviour qcarBehaviour = this.GetComponent<QCARBehaviour>();
		if (qcarBehaviour)
		{
			qcarBehaviour.RegisterTrackerEventHandler(this);
		}
	}
	
	public void OnTrackablesUpdated() {
	  
	}//onTrackablesUpdated
}//end
