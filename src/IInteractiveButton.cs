/// <summary>
/// A toolbar button that GameMaster turns on and off.
/// </summary>
public interface IInteractiveButton
{
    bool isActive();
    bool isToggleOn();
    void TurnOnButton();
    void TurnOffButton();
    void Complain();
    void ActivateOrDeactivateButton();
}
