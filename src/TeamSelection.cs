using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The teams chosen on a game's page: each pressed avatar joins (or leaves) the game, up to the
/// number of teams the game takes, and the start button hands the chosen avatars, in the order
/// chosen, to the page's game.
/// </summary>
public class TeamSelection : MonoBehaviour
{
    public GameObject game;
    public int maxTeams;
    public Color chosenColour = Color.white, notChosenColour = new Color(1, 1, 1, 0.4f);
    private readonly List<Sprite> chosen = new List<Sprite>();

    public void AvatarPressed(Image avatar)
    {
        if (!chosen.Remove(avatar.sprite) && chosen.Count < maxTeams) { chosen.Add(avatar.sprite); }
        avatar.color = chosen.Contains(avatar.sprite) ? chosenColour : notChosenColour;
    }

    public void StartGame()
    {
        if (chosen.Count == 0) { return; }
        gameObject.SetActive(false);
        game.GetComponent<ICreatePlayers>().CreateThePlayers(new List<Sprite>(chosen));
    }
}
