/*
 * Handles every action ID by doing nothing.
 */
using UnityEngine;

public class FinnExplainsBoardGames : MonoBehaviour, IFinnExplainsActions
{
    public void ExecuteAction(int actionID)
    {
    }
}
