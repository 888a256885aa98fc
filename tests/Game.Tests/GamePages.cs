/*
 * Builds the two board game pages for the game tests and starts the game on one of them. StartOn
 * hands Host.Start each page path paired with the method that creates that page's objects, then
 * moves the game master to the wanted page. Each builder fills a page module with the game
 * component and wires its fields: board, pawns, sounds, the question and the team choice. Objects
 * made with a null parent, such as the tiles, cameras and prefab holder, are created with no
 * parent instead of under the module.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The board game pages, only the tests visit them.</summary>
public static class GamePages
{
    public const string Board3D = "Assets/Scenes/JA/Coursebook/Lesson 5 - Games/Page 24.unity";
    public const string SimpleBoard = "Assets/Scenes/JA/Coursebook/Lesson 5 - Games/Page 25.unity";
    static readonly string[] Teams = { "Lions", "Tigers", "Bears", "Eagles" };

    /// <summary>
    /// Waits for the page that Host.Start brings up before asking the game master to load path. It
    /// then waits again, so the returned game master already stands on the requested page.
    /// </summary>
    public static GameMaster StartOn(string path)
    {
        var gm = Host.Start((Board3D, Board3DPage), (SimpleBoard, SimpleBoardPage));
        Host.WaitForPage(gm);
        gm.LoadSceneByPath(path);
        Host.WaitForPage(gm);
        return gm;
    }

    /// <summary>The avatars to choose the teams from, on the game's page.</summary>
    static void TeamChoice(Transform parent, GameObject game, int maxTeams)
    {
        // One Image per team, named after the team and showing its picture, becomes a child of the
        // selection. Four teams are always offered; maxTeams is 3 for the 3D board and 4 for the
        // simple board.
        var selection = Host.Add<TeamSelection>("Team selection", parent);
        selection.game = game; selection.maxTeams = maxTeams;
        foreach (var team in Teams) Host.Add<Image>(team, selection.transform).sprite = Host.Picture(team);
    }

    /// <summary>A board of 21 tiles in a row (the first with a slot per team), the pawn prefab, the die and the question.</summary>
    static void Board3DPage()
    {
        var module = Host.Page(Board3D, Modules.NoneSelected, true).ModuleOfTask;
        var game = Host.Make("Board game", module.transform, typeof(AudioSource), typeof(BoardGameManager)).GetComponent<BoardGameManager>();
        Host.Make("Pawns", game.transform);
        game.audioSource = game.GetComponent<AudioSource>();
        game.Tiles = Host.Make("Tiles", null).transform;
        for (int i = 0; i < 21; i++)
        {
            // Tiles sit two units apart along x at z 10: tile 0 at (0,0,10), tile 20 at (40,0,10).
            var tile = Host.Make("Tile " + i, game.Tiles);
            tile.transform.position = new Vector3(i * 2, 0, 10);
            // The three slots on tile 0 sit at local x -1, 0 and 1, which is world (-1,0,10) to
            // (1,0,10), because the tile and its holder carry no rotation or scale.
            if (i == 0) for (int s = 0; s < 3; s++) Host.Make("Slot", tile.transform).transform.localPosition = new Vector3(s - 1, 0, 0);
        }
        var prefabs = Host.Make("Prefabs", null);
        // The pawn template hangs under an inactive holder, so it is not active in the scene while
        // its own active flag stays set.
        prefabs.SetActive(false);
        game.PlayerPrefab = Host.Make("Pawn", prefabs.transform);
        // Gives the pawn the hierarchy Pawn/Body/Head, with the sprite renderer on Head.
        Host.Make("Head", Host.Make("Body", game.PlayerPrefab.transform).transform, typeof(SpriteRenderer));
        game.myMainCamera = Host.Make("Board camera", null, typeof(Camera)).GetComponent<Camera>();
        game.myMainCamera.fieldOfView = 26.1f;
        game.myMainCamera.transform.position = new Vector3(20, 15, -10);
        game.CameraOriginTarget = Host.Make("Camera front", null).transform;
        game.CameraOriginTarget.position = new Vector3(0, 0, -5);
        game.diceCamera = Host.Make("Dice camera", null);
        game.BlurEffect = Host.Make("Blur", null);
        game.myCurve = AnimationCurve.Linear(0, 0, 1, 1);
        game.AvatarColors = new[] { Color.red, Color.green, Color.blue };
        // numberSounds gets one clip per die face, so index 0 holds "number 1" and index 5 holds
        // "number 6".
        for (int i = 1; i <= 6; i++) game.numberSounds.Add(Host.Clip("number " + i, 0.5f));
        game.correct = Host.Clip("correct", 1); game.wrong = Host.Clip("wrong", 1); game.victoryTune = Host.Clip("victory", 4);
        game.activePlayerAvatar = Host.Add<Image>("Avatar", Host.Add<Image>("Avatar frame", module.transform).transform);
        var dice = Host.Make("Die", null, typeof(DiceRoll)).GetComponent<DiceRoll>();
        dice.boardGameManager = game;
        dice.rollTheDiceText = Host.Text("Roll the dice", module.transform).gameObject;
        game.diceRollScript = dice;
        var panel = Host.Rect("Question panel", module.transform);
        var question = Host.Add<QuestionController>("Question", panel);
        // Each of the three answers is an Image with a text child; GetChild(2) below is "Answer
        // 2", because children keep the order in which they were added.
        for (int i = 0; i < 3; i++) Host.Text("Answer", Host.Add<Image>("Answer " + i, question.transform).transform);
        question.transform.GetChild(2).gameObject.SetActive(false); // two answers to start with
        question.questionText = Host.Text("Question text", panel);
        // Each line holds a question followed by three answers, all separated by '|'; the first
        // answer listed is the true one, and the text ends with a newline.
        question.questions = new TextAsset("What colour is the sky?|blue|green|pink\nHow many legs has a cat?|four|two|six\n");
        question.boardGameManager = game;
        // The panel is hidden before it is handed to the game, so the question starts out of view.
        panel.gameObject.SetActive(false);
        game.questionController = question;
        TeamChoice(module.transform, game.gameObject, 3); // GeneratePlayers places one to three
    }

    /// <summary>
    /// Ten places of three dots each (30 dots), four pawns and team cards, the coin, the question card, Honey the sleepy bear,
    /// the music and the winner's celebration.
    /// </summary>
    static void SimpleBoardPage()
    {
        var module = Host.Page(SimpleBoard, Modules.NoneSelected, true).ModuleOfTask;
        var game = Host.Make("Simple game", module.transform, typeof(RectTransform), typeof(AudioSource), typeof(SimpleBoardGameUI1), typeof(WinnerCelebration)).GetComponent<SimpleBoardGameUI1>();
        var board = Host.Rect("Board", game.transform);
        // Dots stand 40 units apart along x: dot 0 at -600, dot 29 at 560.
        for (int i = 0; i < 30; i++) { var dot = Host.Rect("Dot " + i, board); dot.anchoredPosition = new Vector2(-600 + i * 40, 0); game.dots.Add(dot); }
        // Ten places of three dots each add up to the 30 dots above, with one question picture per
        // place.
        for (int i = 0; i < 10; i++) { game.dotsToNextPosition.Add(3); game.questionImages.Add(Host.Picture("question " + i)); }
        for (int i = 0; i < 4; i++)
        {
            var pawn = Host.Add<Image>("Pawn " + i, board).gameObject;
            // Pawns and team cards start hidden, one of each for each of the four possible teams.
            pawn.SetActive(false);
            game.Pawns.Add(pawn);
            var card = Host.Rect("Card " + i, game.transform).gameObject;
            Host.Rect("Frame", card.transform); Host.Add<Image>("Avatar", card.transform); Host.Text("Name", card.transform);
            Host.Rect("Sleeping honey", card.transform).gameObject.SetActive(false);
            card.SetActive(false);
            game.playerCards.Add(card);
        }
        game.coinController = Host.Make("Coin", game.transform, typeof(RectTransform), typeof(Image), typeof(CoinController)).GetComponent<CoinController>();
        game.coinController.game = game; game.coinController.heads = Host.Picture("heads"); game.coinController.tails = Host.Picture("tails");
        game.coinController.gameObject.SetActive(false);
        game.questionCanvas = Host.Add<CanvasGroup>("Question card", game.transform);
        // The question card starts fully transparent, and it neither takes input nor blocks
        // clicks.
        game.questionCanvas.alpha = 0; game.questionCanvas.interactable = game.questionCanvas.blocksRaycasts = false;
        game.questionImage = Host.Add<Image>("Question", game.questionCanvas.transform);
        // Honey's picture, speech and background are disabled components on active objects, so
        // they can be switched on without activating anything.
        game.honeyImage = Host.Add<Image>("Honey", game.transform); game.honeyImage.enabled = false;
        game.Honeytext = Host.Text("Honey says", game.transform); game.Honeytext.enabled = false;
        game.HoneyWhiteBackground = Host.Add<Image>("Honey background", game.transform); game.HoneyWhiteBackground.enabled = false;
        for (int i = 0; i < 3; i++) { game.honeySleepingFrames.Add(Host.Picture("sleeping " + i)); game.honeyWakingFrames.Add(Host.Picture("waking " + i)); }
        game.correct = Host.Clip("correct", 1); game.wrong = Host.Clip("wrong", 1);
        game.musicButton = Host.Make("Music", game.transform, typeof(RectTransform), typeof(Image), typeof(AudioSource), typeof(MusicButton)).GetComponent<MusicButton>();
        game.musicButton.musicAudiosource = game.musicButton.GetComponent<AudioSource>();
        // A 120-second clip, long enough to keep playing through a test.
        game.musicButton.musicAudiosource.clip = Host.Clip("game music", 120);
        game.musicButton.musicButtonEnabled = Host.Picture("music on"); game.musicButton.musicButtonDissabled = Host.Picture("music off");
        var celebration = game.GetComponent<WinnerCelebration>();
        // The confetti starts hidden, and the cheer clip lasts two seconds.
        celebration.confetti = Host.Rect("Confetti", game.transform).gameObject; celebration.confetti.SetActive(false);
        celebration.cheer = Host.Clip("cheer", 2);
        TeamChoice(module.transform, game.gameObject, 4);
    }
}
