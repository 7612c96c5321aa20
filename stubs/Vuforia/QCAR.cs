// AR SDK stand-in (a device stand-in): the AR camera's behaviour, the camera device and the
// image tracker with the scene's one data set.
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class QCARBehaviour : MonoBehaviour
{
    public bool mIsInitialized = false;
    List<ITrackerEventHandler> trackerEventHandlers = new List<ITrackerEventHandler>();

    public void RegisterTrackerEventHandler(ITrackerEventHandler trackerEventHandler)
    {
        trackerEventHandlers.Add(trackerEventHandler);
    }

    void Start()
    {
        TrackerManager.Instance.imageTracker = new ImageTracker();
        CameraDevice.Instance.Start();
        mIsInitialized = true;
    }

    void Update()
    {
        foreach (ITrackerEventHandler handler in trackerEventHandlers)
        {
            handler.OnTrackablesUpdated();
        }
    }
}

public class CameraDevice
{
    public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

    static readonly CameraDevice instance = new CameraDevice();
    internal bool running;
    FocusMode focusMode = FocusMode.FOCUS_MODE_NORMAL;

    public static CameraDevice Instance { get { return instance; } }

    /// <summary>
    /// Always succeeds in this stub with no camera behind it, unlike Vuforia, which returns false
    /// when the camera cannot start.
    /// </summary>
    public bool Start()
    {
        running = true;
        Debug.Log("CameraDevice: started");
        return true;
    }

    public bool Stop()
    {
        running = false;
        Debug.Log("CameraDevice: stopped");
        return true;
    }

    /// <summary>
    /// Every mode is accepted in this stub, unlike Vuforia, which returns false for a mode the
    /// device does not support.
    /// </summary>
    public bool SetFocusMode(FocusMode mode)
    {
        focusMode = mode;
        Debug.Log("CameraDevice: focus mode " + focusMode);
        return true;
    }
}

public class VirtualButtonBehaviour : MonoBehaviour
{
}

namespace Vuforia
{
    public class TrackerManager
    {
        static readonly TrackerManager instance = new TrackerManager();
        internal ImageTracker imageTracker;

        public static TrackerManager Instance { get { return instance; } }

        public Tracker GetTracker(Tracker.Type type)
        {
            return type == Tracker.Type.IMAGE_TRACKER ? imageTracker : null;
        }
    }

    public abstract class Tracker
    {
        public enum Type { MARKER_TRACKER, IMAGE_TRACKER }
    }

    public class DataSet
    {
    }

    /// <summary>Holds the scene's one data set, active from the start.</summary>
    public class ImageTracker : Tracker
    {
        readonly List<DataSet> dataSets = new List<DataSet> { new DataSet() };
        DataSet active;

        public ImageTracker()
        {
            active = dataSets[0];
        }

        public DataSet GetActiveDataSet()
        {
            return active;
        }

        public DataSet GetDataSet(int index)
        {
            return dataSets[index];
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || active != null)
            {
                return false;
            }
            active = dataSet;
            Debug.Log("ImageTracker: data set activated");
            return true;
        }

        public bool DeactivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || dataSet != active)
            {
                return false;
            }
            active = null;
            Debug.Log("ImageTracker: data set deactivated");
            return true;
        }
    }
}
