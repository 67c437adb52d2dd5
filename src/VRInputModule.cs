using UnityEngine.EventSystems;

/// <summary>
/// The input module of the VR mode on "EventSystem"; Player turns it off for the standard and
/// touch modules when the flight ends.
/// </summary>
public class VRInputModule : BaseInputModule {
}
