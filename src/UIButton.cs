/// <summary>
/// The toolbar buttons that GameMaster.SwitchButtonState can switch.
/// </summary>
public enum UIButton
{
    Check
}
