using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A board game that the chosen teams start: each avatar's name is its team's name.
/// </summary>
public interface ICreatePlayers
{
    void CreateThePlayers(List<Sprite> TeamAvatars);
    void SetTimeLimit(int timeLimit);
    void ChangeInNumberOfPossibleAnswers(int possibleAnswers);
    void ReceiveDiceOrCoinResult(int value);
}
