/// <summary>
/// The drone's flight: hovering at its point, flying to it, or flying back to it from the video view.
/// </summary>
public enum DroneStates
{
    hovering,
    flyToHoveringPoint,
    flyingFromVideoToMenu
}
