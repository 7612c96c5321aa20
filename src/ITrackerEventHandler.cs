/// <summary>
/// Interface to be implemented by the ITracker event handler.
/// The ITrackerEventHandler interface implements a single function
/// OnTrackablesUpdated() that is called from the inherited class
/// PoseAgainstTargetModelTracker.
/// </summary>
public interface ITrackerEventHandler
{
    /// <summary>
    /// This method is called whenever some trackables tracked by
    /// this tracker are changing status.
    /// </summary>
    void OnTrackablesUpdated();
}
