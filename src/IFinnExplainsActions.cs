/// <summary>
/// The numbered actions that Finn's explanation of a game calls.
/// </summary>
public interface IFinnExplainsActions
{
    void ExecuteAction(int actionID);
}
