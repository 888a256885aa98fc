/*
 * Runs a turn-based board game for teams given as avatar sprites. GeneratePlayers reveals a pawn
 * and card per team, then PlayersUpkeep hands the turn to each team in order: a team flagged to
 * miss its turn is skipped, and any other team gets coinController.PlaceCoin. MovePlayer walks the
 * active pawn dot by dot, then either starts the celebration at dot 29 or shows the question for
 * its new place. ReceiveAnswer flags a wrong answer to miss the next turn and moves on to the next
 * team. All per-team lists share ActivePlayerIndex as their index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SimpleBoardGameUI1 : MonoBehaviour,ICreatePlayers
{
    //Fields from the inspector
    public List<Sprite> ListInGameOfAvatars = new List<Sprite>();
    /// <summary>
    /// Per-team lists share the turn order as their index: GeneratePlayers fills missTurn,
    /// pawnPosition (board places moved) and pawnsDotPosition (dots walked), and Pawns and
    /// playerCards need at least one entry per team.
    /// </summary>
    public List<bool> missTurn = new List<bool>();

    public List<GameObject> Pawns = new List<GameObject>();
    public List<int> pawnPosition = new List<int>();
    /// <summary>
    /// Number of dots between each board place and the next, so summing entries turns a move in
    /// places into a walk in dots.
    /// </summary>
    public List<int> dotsToNextPosition = new List<int>();
    public List<int> pawnsDotPosition = new List<int>();
    public List<GameObject> playerCards = new List<GameObject>();
    public List<Transform> dots = new List<Transform>();
    
    /// <summary>
    /// Starts at -1 so the first PlayersUpkeep makes team 0 active.
    /// </summary>
    int ActivePlayerIndex = -1;
    public int numberOfPlayers = 1;

    private Vector3 smallCardSize = new Vector3(0.5f, 0.5f, 0f);
    public Vector3 largeCardSize = new Vector3(1f, 1f, 1f);
    private float moveSpeed = 300; // speed in pixels per Second

    private int gameTimeLimit;

    public CoinController coinController;
    

    public CanvasGroup questionCanvas;
    public Image questionImage;
    public List<Sprite> questionImages = new List<Sprite>();

    public Image honeyImage;
    public TMP_Text Honeytext;
    public Image HoneyWhiteBackground; //needed to make the text readable

    public List<Sprite> honeySleepingFrames = new List<Sprite>();
    public List<Sprite> honeyWakingFrames = new List<Sprite>();

    /// <summary>
    /// Cached waits, reused by the honey animations so each frame step doesn't allocate a new
    /// object.
    /// </summary>
    WaitForSeconds pointZeroOne = new WaitForSeconds(0.1f);
    WaitForSeconds pointZeroFour = new WaitForSeconds(0.22f);

    AudioSource audioSource;
    public AudioClip correct;
    public AudioClip wrong;

    public MusicButton musicButton;

    public void Start()
    {
        if (BookNavigation.isGameMode)
        {
            BookNavigation.goStraightToTent = false;
        }
        else
        {
            BookNavigation.goStraightToTent = true;
        }

        audioSource = GetComponent<AudioSource>();
    }

    
    public void ChangeInNumberOfPossibleAnswers(int possibleAnswers)
    {
        
    }

    #region Character Generation
    public void CreateThePlayers(List<Sprite> TeamAvatars)
    {
        ListInGameOfAvatars = TeamAvatars;
        StartCoroutine(GeneratePlayers());
    }

    public void SetTimeLimit(int timeLimit)
    {
        gameTimeLimit = timeLimit;
    }
    
    /// <summary>
    /// After two seconds, reveals one pawn and card per avatar every half second, with card child 1
    /// taking the avatar and child 2 the team name; only then are the player count fixed and the
    /// turns begun.
    /// </summary>
    public IEnumerator GeneratePlayers()
    {
        missTurn.Clear();
        

        yield return new WaitForSeconds(2);
        
        for (int i = 0; i < ListInGameOfAvatars.Count; i++)
        {
            Pawns[i].SetActive(true);
            playerCards[i].transform.GetChild(1).GetComponent<Image>().sprite = ListInGameOfAvatars[i];
            playerCards[i].transform.GetChild(2).GetComponent<TMP_Text>().text = "Team " + ListInGameOfAvatars[i].name;
            playerCards[i].SetActive(true);
            missTurn.Add(false);
            pawnsDotPosition.Add(0);
            pawnPosition.Add(0);

            yield return new WaitForSeconds(0.5f);
        }

        yield return null;
        numberOfPlayers = ListInGameOfAvatars.Count;
        StartGame();
    }
    #endregion Character Generation
    
    public void StartGame()
    {
        PlayersUpkeep();
    }

    #region Player Turn Functions   
    /// <summary>
    /// Advances the turn cyclically, e.g. with three teams index 2 becomes 0. It brings that card
    /// to the front and enlarges it after cancelling any tween still running on it. A team flagged
    /// to miss its turn has the flag and its card marker (child 3) cleared and is skipped.
    /// </summary>
    private void PlayersUpkeep()
    {
        ActivePlayerIndex++;
        if (ActivePlayerIndex == numberOfPlayers)
        {
            ActivePlayerIndex = 0;
        }

        playerCards[ActivePlayerIndex].transform.SetAsLastSibling();
        LeanTween.cancel(playerCards[ActivePlayerIndex]);
        LeanTween.scale(playerCards[ActivePlayerIndex], largeCardSize, 0.4f).setEaseInOutExpo();

        if (missTurn[ActivePlayerIndex] == true)
        {
            playerCards[ActivePlayerIndex].transform.GetChild(3).gameObject.SetActive(false);
            missTurn[ActivePlayerIndex] = false;
            StartCoroutine(PlayerSkipsTurn());
        }
        else
        {
            coinController.PlaceCoin();
        }
    }

    /// <summary>
    /// Gives the waking animation five seconds, then shrinks the skipped team's card and moves on
    /// to the next team.
    /// </summary>
    private IEnumerator PlayerSkipsTurn()
    {
        StartCoroutine(PlayAnimationHoneyWaking_coroutine());

        yield return new WaitForSeconds(5);

        EndOfPlayersTurn();
        PlayersUpkeep();
    }

    /// <summary>
    /// Moves one more place than the value passed, e.g. 0 moves one place and 2 moves three.
    /// </summary>
    public void MovePlayer(int amount)
    {
        StartCoroutine(MovePawn_coroutine(amount + 1));
    }

    private IEnumerator MovePawn_coroutine(int amount)
    {
        Vector3 variationVector;

        // Per-team offsets so pawns resting on the same dot don't cover each other: team 0 above,
        // 1 below, 2 right, 3 left.
        switch (ActivePlayerIndex)
        {
            case 0:
                variationVector = new Vector3(0, 30, 0);
                break;
            case 1:
                variationVector = new Vector3(0, -32, 0);
                break;
            case 2:
                variationVector = new Vector3(25, -2, 0);
                break;
            case 3:
                variationVector = new Vector3(-25, -2, 0);
                break;
            default:
                variationVector = new Vector3(0, 30, 0);
                break;
        }


        List<Transform> JourneyDots = new List<Transform>();

        int dotsOfJourney = 0; //the amount of dots to go thourgh with the pawn

        // Adds up the dots between positions, e.g. moving 2 with gaps of 3 and 4 passes 7 dots.
        // A move beyond the last place ends there.
        for (int i = 0; i < amount && pawnPosition[ActivePlayerIndex] + i < dotsToNextPosition.Count; i++)
        {
            dotsOfJourney += dotsToNextPosition[pawnPosition[ActivePlayerIndex] + i];
        }


        // pawnsDotPosition is one past the dot the pawn rests on, so this first pulls the pawn off
        // its offset onto that dot.
        if (pawnsDotPosition[ActivePlayerIndex] > 1)
        {
            LeanTween.move(Pawns[ActivePlayerIndex], dots[pawnsDotPosition[ActivePlayerIndex] - 1].position, 0.13f)
                .setEaseInOutCirc();
            yield return new WaitForSeconds(0.13f);
        }

        for (int i = pawnsDotPosition[ActivePlayerIndex]; i < pawnsDotPosition[ActivePlayerIndex] + dotsOfJourney; i++)
        {
            JourneyDots.Add(dots[i]);

            // Each leg lasts its distance over moveSpeed, e.g. 150 units take 0.5 seconds; the
            // very first dot has no predecessor and uses 160 units.
            float distanceBetweenDots = 160;
            if (i != 0)
            {
                distanceBetweenDots = Vector2.Distance((dots[i - 1] as RectTransform).anchoredPosition,
                    (dots[i] as RectTransform).anchoredPosition);
            }

            var timeUntilPassToTheNextDot = distanceBetweenDots / moveSpeed;

            LeanTween.move(Pawns[ActivePlayerIndex], dots[i].position, timeUntilPassToTheNextDot);

            yield return new WaitForSeconds(timeUntilPassToTheNextDot);
        }

        // Lands on the last dot of the walk plus the team's offset, then commits the new place and
        // dot counts.
        LeanTween.move(Pawns[ActivePlayerIndex],
            dots[pawnsDotPosition[ActivePlayerIndex] + dotsOfJourney - 1].position + variationVector, 0.13f);
        yield return new WaitForSeconds(0.13f);
        pawnPosition[ActivePlayerIndex] += amount;
        pawnsDotPosition[ActivePlayerIndex] += dotsOfJourney;

        if (pawnsDotPosition[ActivePlayerIndex] >= 29)
        {
            StartCelebration();
        }
        else
        {
            AskQuestion();
        }
    }

    /// <summary>
    /// questionImages is indexed by board place, so it needs an entry for every place a pawn can
    /// stop on; the panel fades in over 0.4 seconds and takes input.
    /// </summary>
    public void AskQuestion()
    {
        questionImage.sprite = questionImages[pawnPosition[ActivePlayerIndex]];
        questionCanvas.interactable = true;
        questionCanvas.blocksRaycasts = true;

        LeanTween.value(questionCanvas.gameObject, 0, 1, 0.4f)
            .setOnUpdate(val => { questionCanvas.alpha = val; }).setEaseInOutSine();
    }

    /// <summary>
    /// On a wrong answer, handing over waits 3.7 seconds, so the sleeping animation still finds the
    /// answering team's card through ActivePlayerIndex. EndOfPlayersTurn has to shrink the current
    /// card before PlayersUpkeep moves the index.
    /// </summary>
    public void ReceiveAnswer(bool answer)
    {
        questionCanvas.interactable = false;
        questionCanvas.blocksRaycasts = false;

        LeanTween.value(questionCanvas.gameObject, 1, 0, 0.4f)
            .setOnUpdate(val => { questionCanvas.alpha = val; }).setEaseInOutSine();

        if (answer == false)
        {
            audioSource.PlayOneShot(wrong);
            missTurn[ActivePlayerIndex] = true;
            StartCoroutine(PlayAnimationHoneySleeping_coroutine());

            Invoke(nameof(EndOfPlayersTurn), 3.7f);
            Invoke(nameof(PlayersUpkeep), 3.7f);
        }
        else
        {
            audioSource.PlayOneShot(correct);
            missTurn[ActivePlayerIndex] = false;
            EndOfPlayersTurn();
            PlayersUpkeep();
        }
        
        
    }

    private void EndOfPlayersTurn()
    {
        LeanTween.scale(playerCards[ActivePlayerIndex], smallCardSize, 0.4f).setEaseInOutExpo();
    }
    #endregion Player Turn Functions

    #region WrongCoroutines

    /// <summary>
    /// Plays the sleeping frames forward, backward and forward again at 0.1 seconds each, then
    /// flies the image onto the card's child 3 at 0.818 scale and turns that marker on;
    /// PlayersUpkeep hides it again on the skipped turn.
    /// </summary>
    private IEnumerator PlayAnimationHoneySleeping_coroutine()
    {
        Honeytext.text = "You miss your next turn.";
        Honeytext.enabled = true;
        HoneyWhiteBackground.enabled = true;


        honeyImage.rectTransform.anchoredPosition = Vector2.zero;
        honeyImage.transform.localScale = Vector3.one;
        honeyImage.sprite = honeySleepingFrames[0];
        honeyImage.SetNativeSize();
        honeyImage.enabled = true;

        for (int i = 0; i < honeySleepingFrames.Count; i++)
        {
            honeyImage.sprite = honeySleepingFrames[i];
            yield return pointZeroOne;
        }

        for (int i = honeySleepingFrames.Count - 1; i >= 0; i--)
        {
            honeyImage.sprite = honeySleepingFrames[i];
            yield return pointZeroOne;
        }

        for (int i = 0; i < honeySleepingFrames.Count; i++)
        {
            honeyImage.sprite = honeySleepingFrames[i];
            yield return pointZeroOne;
        }




        Honeytext.enabled = false;
        HoneyWhiteBackground.enabled = false;
        
        LeanTween.scale(honeyImage.gameObject, Vector3.one * 0.818f, 0.6f);
        LeanTween.move(honeyImage.gameObject,
            playerCards[ActivePlayerIndex].transform.GetChild(3).transform.position, 0.6f);
        
        
        yield return new WaitForSeconds(0.6f);
        

        playerCards[ActivePlayerIndex].transform.GetChild(3).gameObject.SetActive(true);

        honeyImage.enabled = false;

    }

    /// <summary>
    /// Reverse of the sleeping flight: starts on the card marker at 0.818 scale, grows and moves to
    /// the centre in 0.4 seconds, then steps through the waking frames at 0.22 seconds each.
    /// </summary>
    private IEnumerator PlayAnimationHoneyWaking_coroutine()
    {
        Honeytext.text = "You miss this turn.";
        Honeytext.enabled = true;
        HoneyWhiteBackground.enabled = true;

        honeyImage.transform.position =
            playerCards[ActivePlayerIndex].transform.GetChild(3).transform.position;
        honeyImage.transform.localScale = Vector3.one * 0.818f;
        honeyImage.sprite = honeyWakingFrames[0];
        honeyImage.SetNativeSize();
        honeyImage.enabled = true;
        
        LeanTween.scale(honeyImage.gameObject, Vector3.one, 0.4f);
        LeanTween.move(honeyImage.transform as RectTransform , Vector2.zero, 0.4f);
            
        yield return new WaitForSeconds(0.4f);

        for (int i = 0; i < honeyWakingFrames.Count; i++)
        {
            honeyImage.sprite = honeyWakingFrames[i];
            yield return pointZeroFour;
        }

        yield return pointZeroFour;
        

        honeyImage.enabled = false;
        Honeytext.enabled = false;
        HoneyWhiteBackground.enabled = false;
    }

    #endregion WrongCoroutines

    public void ReceiveDiceOrCoinResult(int value)
    {
    }

    /// <summary>
    /// Stops and destroys the music button, destroys the coin controller, bounces the winning pawn
    /// and passes its card to the ICelebration component, which must sit on this same object.
    /// </summary>
    public void StartCelebration()
    {
        musicButton.ExternalStop();

        Destroy(musicButton.gameObject);

        Destroy(coinController.gameObject);

        LeanTween.moveLocalY(Pawns[ActivePlayerIndex], 440, 0.4f).setEaseInBounce().setDelay(0.4f).setLoopPingPong(4);

        this.GetComponent<ICelebration>().StartCelebration(playerCards[ActivePlayerIndex]);
    }
}
