/// <summary>
/// The main menu's view.
/// </summary>
public enum ScreenState
{
    main,
    video,
    celebrations,
    insideTent
}
