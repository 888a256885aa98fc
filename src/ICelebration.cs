using UnityEngine;

/// <summary>
/// The celebration of a game's winning team, shown with its card.
/// </summary>
public interface ICelebration
{
    void StartCelebration(GameObject winnerCard);
}
