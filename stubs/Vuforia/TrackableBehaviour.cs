// AR SDK stand-in (a device stand-in): an image target the camera may see. The host says what
// the camera sees; while the camera runs and a data set is active, the target's handlers hear
// the previous and the new status.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;

public abstract class TrackableBehaviour : MonoBehaviour
{
    public enum Status { NOT_FOUND = -1, UNKNOWN = 0, UNDEFINED = 1, DETECTED = 2, TRACKED = 3 }
    public enum TrackableType { UNKNOWN_TYPE, IMAGE_TARGET, MULTI_TARGET, MARKER }

    [SerializeField] protected string mTrackableName = "";
    protected TrackableType mTrackableType = TrackableType.UNKNOWN_TYPE;
    protected Vector3 mPreviousScale = Vector3.zero;
    protected Status mStatus = Status.UNKNOWN;
    List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public string TrackableName { get { return mTrackableName; } set { mTrackableName = value; } }
    public Status CurrentStatus { get { return mStatus; } }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        handlers.Add(handler);
    }

    /// <summary>Called when the target's scale has changed; true when it corrected it.</summary>
    public virtual bool CorrectScale()
    {
        return false;
    }

    void Awake()
    {
        handlers = new List<ITrackableEventHandler>();
        mPreviousScale = transform.localScale;
    }

    void Update()
    {
        if (transform.localScale != mPreviousScale)
        {
            CorrectScale();
        }
    }

    /// <summary>Host: the camera sees (or loses) the targets of this name.</summary>
    public static void Seen(string trackableName, bool seen)
    {
        ImageTracker tracker = TrackerManager.Instance.GetTracker(Tracker.Type.IMAGE_TRACKER) as ImageTracker;
        var targets = FindObjectsOfType(typeof(TrackableBehaviour)).Cast<TrackableBehaviour>().Where(t => t.TrackableName == trackableName).ToList();
        if (targets.Count == 0)
        {
            Debug.LogWarning("no image target named " + trackableName);
        }
        else if (!CameraDevice.Instance.running || tracker == null || tracker.GetActiveDataSet() == null)
        {
            Debug.Log("AR camera stopped or no data set active: nothing reported");
        }
        else
        {
            foreach (TrackableBehaviour t in targets)
            {
                Status previous = t.mStatus;
                t.mStatus = seen ? Status.TRACKED : Status.NOT_FOUND;
                foreach (ITrackableEventHandler h in t.handlers.ToList())
                {
                    h.OnTrackableStateChanged(previous, t.mStatus);
                }
            }
        }
    }
}
