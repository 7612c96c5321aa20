/// <summary>
/// Interface to be implemented by the VirtualButton event handler.
/// The IVirtualButtonEventHandler interface implements two functions
/// OnButtonPressed() and OnButtonReleased() that are called from the inherited class
/// VirtualButtonAbstractBehaviour.
/// </summary>
public interface IVirtualButtonEventHandler
{
    // Called when the virtual button has just been pressed:
    void OnButtonPressed(VirtualButtonBehaviour vb);

    // Called when the virtual button has just been released:
    void OnButtonReleased(VirtualButtonBehaviour vb);
}
