/*
 * Drives the two board games from team selection to the winner, through simulated frames. Each
 * test opens a game page with GamePages.StartOn and picks teams on the TeamSelection page. It lets
 * time pass with Host.Run and then reads the game's public fields. To force a path, the tests
 * overwrite the dice or coin result, pawn positions or the given answer between waits, so these
 * fields must stay writable and be read after the write. Each full-game test ends by checking that
 * Debug.exceptions stayed empty.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Presses each named avatar in order and then starts the game; each name must match an active
    /// GameObject with an Image, or the Find and GetComponent chain throws.
    /// </summary>
    static void ChooseTeams(params string[] teams)
    {
        var selection = Pages.Find<TeamSelection>();
        foreach (var team in teams) selection.AvatarPressed(GameObject.Find(team).GetComponent<Image>());
        selection.StartGame();
    }

    [Fact]
    public void TheBoardGameRollsAsksMovesPassesTheTurnAndCrownsTheWinner()
    {
        var gm = GamePages.StartOn(GamePages.Board3D);
        var game = Pages.Find<BoardGameManager>();
        var dice = game.diceRollScript;
        var selection = Pages.Find<TeamSelection>();
        string[] four = { "Bears", "Eagles", "Tigers", "Lions" };
        // Pressing an avatar toggles its selection, so the later presses on the first two names
        // unselect them.
        foreach (var team in four) selection.AvatarPressed(GameObject.Find(team).GetComponent<Image>()); // the game takes three: the fourth is refused
        Assert.Equal(selection.notChosenColour, GameObject.Find("Lions").GetComponent<Image>().color);
        foreach (var team in four.Take(2)) selection.AvatarPressed(GameObject.Find(team).GetComponent<Image>()); // the Bears and Eagles leave
        // After the toggles only the Tigers remain chosen, so adding the Lions gives two players
        // in pick order: Tigers at index 0, Lions at index 1.
        ChooseTeams("Lions");
        // Five seconds lets the intro finish, so the pawns stand on tile 0 and the dice prompt is
        // showing.
        Host.Run(5);
        Assert.Equal(2, game.Players.Count);
        Assert.Equal("Tigers", game.Players[0].name);
        Assert.True(Vector3.Distance(game.Tiles.GetChild(0).GetChild(0).position, game.Players[0].position) < 0.01f); // on the board
        Assert.True(dice.rollTheDiceText.activeSelf);
        Assert.Equal("Team Tigers, roll the dice", dice.rollTheDiceText.GetComponent<TMP_Text>().text);
        Assert.Equal("Tigers", game.activePlayerAvatar.sprite.name);

        dice.Roll();
        Assert.InRange(dice.result, 1, 6);
        // The random roll is overwritten before the wait, so the move that follows is five tiles;
        // tile 5 is checked below.
        dice.result = 5; // a long move
        Host.Run(1.5f);
        var question = game.questionController;
        Assert.True(question.transform.parent.gameObject.activeSelf);
        Assert.False(question.transform.GetChild(2).gameObject.activeSelf); // two answers
        // Finds the index of the shown answer whose text is one of the two accepted answers; First
        // throws if neither child matches.
        int right = Enumerable.Range(0, 2).First(i => new[] { "blue", "four" }.Contains(question.transform.GetChild(i).GetComponentInChildren<TMP_Text>().text));
        question.AnswerPressed(right);
        Host.Run(0.5f);
        Assert.True(game.myMainCamera.fieldOfView < 26); // the camera zooms in on a long move
        Host.Run(3);
        Assert.Equal(5, game.PlayerPosition[0]);
        // A pawn that has arrived rests 0.2 units above its tile's position.
        Assert.True(Vector3.Distance(game.Tiles.GetChild(5).position + Vector3.up * 0.2f, game.Players[0].position) < 0.01f);
        Assert.Equal(1, game.ActivePlayer); // the Lions' turn

        // Raising the answer count to three activates the third answer child for the next
        // question.
        game.ChangeInNumberOfPossibleAnswers(3);
        dice.Roll();
        dice.result = 2;
        Host.Run(1.5f);
        Assert.True(question.transform.GetChild(2).gameObject.activeSelf);
        // Picks the first shown answer that is not accepted, so the Lions' move is refused.
        int wrong = Enumerable.Range(0, 3).First(i => !new[] { "blue", "four" }.Contains(question.transform.GetChild(i).GetComponentInChildren<TMP_Text>().text));
        question.AnswerPressed(wrong); // a wrong answer passes the turn
        Host.Run(0.5f);
        // The Lions stay on tile 0 and the turn goes back to the Tigers.
        Assert.Equal(0, game.PlayerPosition[1]);
        Assert.Equal(0, game.ActivePlayer);
        Assert.Equal("wrong", game.audioSource.clip.name);

        // With the Tigers on tile 17, a roll of 3 reaches tile 20, the end that finishes the game.
        game.PlayerPosition[0] = 17;
        dice.Roll();
        dice.result = 3;
        Host.Run(1.5f);
        // The answer is written straight into the field instead of pressed; the asserts below
        // expect the move to go ahead.
        game.givenAnswer = 0;
        Host.Run(3);
        Assert.True(game.GameFinished);
        Assert.Equal(20, game.PlayerPosition[0]);
        Assert.Equal("Congratulations", dice.rollTheDiceText.GetComponent<TMP_Text>().text);
        Assert.True(game.audioSource.isPlaying);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheHopOverATileWithTwoPawnsStaysAboveTheBoard()
    {
        var gm = GamePages.StartOn(GamePages.Board3D);
        var game = Pages.Find<BoardGameManager>();
        ChooseTeams("Lions", "Tigers", "Bears");
        Host.Run(5);
        // Both other pawns are put on tile 1, so the moving pawn must hop onto a shared tile.
        game.PlayerPosition[1] = game.PlayerPosition[2] = 1; // two pawns on the next tile
        game.movementValue = 1;
        // MovePlayer is run directly with a movement of one, without a dice roll or question.
        game.StartCoroutine(game.MovePlayer());
        Host.Run(0.2f);
        Assert.True(game.Players[0].position.y > 1); // it arcs over the tile, not through the world origin
    }

    [Fact]
    public void TheSimpleGameTossesMovesAsksMakesAWrongTeamMissATurnAndCelebratesTheWinner()
    {
        var gm = GamePages.StartOn(GamePages.SimpleBoard);
        var game = Pages.Find<SimpleBoardGameUI1>();
        // With two teams only the first two pawns are shown.
        ChooseTeams("Bears", "Lions");
        Host.Run(3.5f);
        Assert.Equal("Team Bears", game.playerCards[0].transform.GetChild(2).GetComponent<TMP_Text>().text);
        Assert.True(game.Pawns[1].activeSelf);
        Assert.False(game.Pawns[2].activeSelf);
        var coin = game.coinController;
        Assert.True(coin.gameObject.activeSelf);

        Host.Press(coin.gameObject);
        Host.Run(1.6f);
        // Places are the coin result plus one: a result of 0 moves one place and 1 moves two, and
        // each place is three dots, so two places end on dot 6.
        int places = coin.result + 1;
        Host.Run(3);
        Assert.Equal(places, game.pawnPosition[0]);
        Assert.Equal(places * 3, game.pawnsDotPosition[0]);
        Assert.Equal(1, game.questionCanvas.alpha, 2);
        // The question sprite is chosen by the place the pawn landed on.
        Assert.Equal("question " + places, game.questionImage.sprite.name);
        game.ReceiveAnswer(true); // right: the turn passes
        Host.Run(0.5f);
        Assert.Equal(0, game.questionCanvas.alpha, 2);

        Host.Press(coin.gameObject); // the Lions
        Host.Run(5);
        game.ReceiveAnswer(false); // wrong: they miss their next turn
        Assert.True(game.missTurn[1]);
        Host.Run(4);
        Assert.True(game.playerCards[1].transform.GetChild(3).gameObject.activeSelf); // Honey sleeps on their card
        Host.Press(coin.gameObject); // the Bears again
        Host.Run(5);
        game.ReceiveAnswer(true);
        Host.Run(0.5f); // the Lions skip: Honey wakes, and after 5 s the Bears play again
        Assert.False(game.missTurn[1]);
        Assert.False(game.playerCards[1].transform.GetChild(3).gameObject.activeSelf);
        Host.Run(6);
        Assert.True(coin.gameObject.activeSelf && coin.transform.localScale.x > 0.9f);

        // Place 9 is dot 27; two places would give dot 33, but the move stops at dot 30, the last
        // place.
        game.pawnPosition[0] = 9; game.pawnsDotPosition[0] = 27; // on the last place but one
        Host.Press(coin.gameObject);
        coin.result = 1; // heads: two places, one past the end
        Host.Run(6);
        Assert.Equal(30, game.pawnsDotPosition[0]);
        Assert.True(game.GetComponent<WinnerCelebration>().confetti.activeSelf);
        Assert.Equal(2, game.playerCards[0].transform.localScale.x, 2); // the winner's card
        // Destroyed Unity objects compare equal to null through Unity's overloaded ==, so these
        // checks use == rather than Assert.Null.
        Assert.True(game.musicButton == null); // the music stopped and went
        Assert.True(coin == null);
        Assert.Empty(Debug.exceptions);
    }
}
