/// <summary>
/// The balloon's flight: bobbing low or high, climbing, sinking, leaving the screen or coming onto it.
/// </summary>
public enum BallonStates
{
    HoveringDown,
    goingUp,
    HoveringUp,
    goingDown,
    GoOffScreen,
    ComeOnScreen
}
