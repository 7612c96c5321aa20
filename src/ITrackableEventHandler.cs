/// <summary>
/// Interface to be implemented by the ITrackable event handler.
/// The ITrackableEventHandler interface implements a single function
/// OnTrackableStateChanged() that is called from the inherited class
/// DefaultTrackableEventHandler.
/// </summary>
public interface ITrackableEventHandler
{
    /// <summary>
    /// This method is called whenever a target tracked by
    /// this trackable event handler is changing status.
    /// Implement it to provide custom handing of target state change
    /// events.
    /// </summary>
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus,
                                 TrackableBehaviour.Status newStatus);
}
