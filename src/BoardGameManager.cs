/*
 * Runs a turn-based board game for avatar teams. CreateThePlayers spawns a piece per avatar and
 * walks them to slots on the first tile; then each turn RollDice shows the active team and starts
 * the dice, SetMovementValue receives the result and starts AskQuestion, which waits until
 * givenAnswer is set. A correct answer (0) hops the piece forward tile by tile in MovePlayer, a
 * wrong one passes the turn. Players, PlayerPosition, ListInGameOfAvatars and AvatarColors are
 * indexed by ActivePlayer, and play stops when a piece reaches the last child of Tiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BoardGameManager : MonoBehaviour, ICreatePlayers
{
    public List<Sprite> ListInGameOfAvatars = new List<Sprite>();
    public Color[] AvatarColors;
    const float tileCenterToTopMultiplier = 0.1387f;
    public List<Transform> Players = new List<Transform>();
    
    /// <summary>
    /// Tile index of each player, parallel to Players; every entry starts at 0.
    /// </summary>
    public List<int> PlayerPosition = new List<int>();
    public DiceRoll diceRollScript;
    public GameObject PlayerPrefab;
    public Transform Tiles;
    public Camera myMainCamera;

    public Transform CameraOriginTarget;
    public GameObject diceCamera;

    public int movementValue;
    
    public GameObject BlurEffect;
    public int ActivePlayer;

    public bool GameFinished;

    Vector3 originalCameraRotation;
    Vector3 targetCameraRotation;

    public AudioSource audioSource;
    public List<AudioClip> numberSounds = new List<AudioClip>();

    public AnimationCurve myCurve;

    public Image activePlayerAvatar;

    /// <summary>
    /// -1 means no answer yet; AskQuestion polls until something else writes it, with 0 meaning
    /// correct.
    /// </summary>
    public int givenAnswer = -1;
    public QuestionController questionController;
    public int numberOfPossibleAnswers = 2;

    public AudioClip correct;
    public AudioClip wrong;
    public AudioClip victoryTune;






    public void CreateThePlayers(List<Sprite> TeamAvatars)
    {
        ListInGameOfAvatars = TeamAvatars;
        StartCoroutine(GeneratePlayers());     
    }

    public IEnumerator GeneratePlayers()
    {
        for (int i = 0; i < ListInGameOfAvatars.Count; i++)
        {
            Players.Add(Instantiate(PlayerPrefab, transform.GetChild(0)).transform);
            PlayerPosition.Add(0);

            // Each piece is named after its avatar sprite, the same name ReturnTeamsName gives
            // back.
            Players[i].name = ListInGameOfAvatars[i].name;
            Players[i].GetComponentInChildren<SpriteRenderer>().sprite = ListInGameOfAvatars[i];        
        }

        int numberOfPlayers = ListInGameOfAvatars.Count;

        // Pieces start around CameraOriginTarget, spread sideways, and after 2 s take 1 s to move
        // into slot i of the first tile (child i of Tiles' first child) while turning to 179°.
        // Counts other than 1–3 get no placement.
        switch (numberOfPlayers)
        {
            case 1:
                Players[0].position = CameraOriginTarget.transform.position;
                Players[0].rotation = CameraOriginTarget.transform.rotation;                
                LeanTween.move(Players[0].gameObject, Tiles.GetChild(0).GetChild(0).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[0].gameObject, Vector3.up * 179f, 1f).setDelay(2f);
                break;
            case 2:
                Players[0].position = CameraOriginTarget.transform.position + Vector3.left * 2f;
                Players[0].rotation = CameraOriginTarget.transform.rotation;
                LeanTween.move(Players[0].gameObject, Tiles.GetChild(0).GetChild(0).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[0].gameObject, Vector3.up * 179f, 1f).setDelay(2f);

                Players[1].position = CameraOriginTarget.transform.position + Vector3.right * 1.2f;
                Players[1].rotation = CameraOriginTarget.transform.rotation;
                LeanTween.move(Players[1].gameObject, Tiles.GetChild(0).GetChild(1).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[1].gameObject, Vector3.up * 179f, 1f).setDelay(2f);
                break;
            case 3:
                Players[0].position = CameraOriginTarget.transform.position + Vector3.left*2f;
                Players[0].rotation = CameraOriginTarget.transform.rotation;
                LeanTween.move(Players[0].gameObject, Tiles.GetChild(0).GetChild(0).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[0].gameObject, Vector3.up * 179f, 1f).setDelay(2f);

                Players[1].position = CameraOriginTarget.transform.position;
                Players[1].rotation = CameraOriginTarget.transform.rotation;
                LeanTween.move(Players[1].gameObject, Tiles.GetChild(0).GetChild(1).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[1].gameObject, Vector3.up * 179f, 1f).setDelay(2f);

                Players[2].position =  CameraOriginTarget.transform.position + Vector3.right*2f;
                Players[2].rotation = CameraOriginTarget.transform.rotation;
                LeanTween.move(Players[2].gameObject, Tiles.GetChild(0).GetChild(2).position, 1f).setDelay(2f);
                LeanTween.rotate(Players[2].gameObject, Vector3.up * 179f, 1f).setDelay(2f);
                break;

        }

        // 3.1 s lets the 2 s delay and 1 s tweens finish before pieces turn to the camera; another
        // 1.4 s passes before the first roll.
        yield return new WaitForSeconds(3.1f);

        for (int i = 0; i < ListInGameOfAvatars.Count; i++)
        {
            LookAtCamera(i);
        }

        yield return new WaitForSeconds(1.4f);


        StartGame();
    }

    void LookAtCamera(int playerIndex)
    {
        // lequires Players and Main camera.
        Players[playerIndex].LookAt(myMainCamera.transform);
        // The pitch LookAt produced moves onto the inner child and the root keeps only its yaw, so
        // pieces stand upright while their inner part tilts toward the camera.
        Players[playerIndex].GetChild(0).GetChild(0).localEulerAngles = new Vector3(Players[playerIndex].localEulerAngles.x, 0, 0);
        Players[playerIndex].localEulerAngles = new Vector3(0, Players[playerIndex].localEulerAngles.y, 0);

    }


    public void StartGame()
    {
        BlurEffect.SetActive(true);
        RollDice();
    }

    public void RollDice()
    {
        // Avatar over the diceCamera with the Avatars name and color
        activePlayerAvatar.sprite = ListInGameOfAvatars[ActivePlayer];
        activePlayerAvatar.transform.parent.gameObject.SetActive(true);
        // AvatarColors is indexed like the avatars, so it needs an entry per team.
        activePlayerAvatar.transform.parent.GetComponent<Image>().color = AvatarColors[ActivePlayer];


        BlurEffect.SetActive(true);
        diceCamera.SetActive(true);
        StartCoroutine(diceRollScript.RollableDice_coroutine());
    }

    // Player coroutine
    public IEnumerator MovePlayer()
    {
        // Rolls of 4 or more turn the camera toward the landing area; the matching zoom-out runs
        // after the move.
        if (movementValue > 3)
        {
            CameraZoomIn();
        }
        for (int i = 0; i < movementValue; i++)
        {
            // calculate the number of teams closing tiles before each step.
            int playersClosingOnTile = 0;
            // The mover lands in a free spot: none ahead → tile centre, one → 0.8 to the tile's
            // right, two → 1.4 to its left. The active piece itself is one tile behind, so it is
            // not counted.
            for (int p = 0; p < PlayerPosition.Count; p++)
            {
                if (PlayerPosition[p] == (PlayerPosition[ActivePlayer] + 1)) // meaning is a player
                {
                    playersClosingOnTile++;
                }
            }

            // Next tile center position.
            Vector3 tileCenterPosition = Vector3.zero;
             
            // Next tile position
            Vector3 nextTilePosition = Vector3.zero;

            switch (playersClosingOnTile)
            {
                case 0:
                    tileCenterPosition = (Tiles.GetChild(PlayerPosition[ActivePlayer]).position +
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position) / 2 + Vector3.up * 3f;

                   nextTilePosition = Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position + Vector3.up * 0.2f;
                    break;
                case 1:
                    tileCenterPosition = (Tiles.GetChild(PlayerPosition[ActivePlayer]).position +
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position) / 2 + Vector3.up * 3f
                 +  Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).right*0.6f;

                    nextTilePosition = Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position + 
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).right * 0.8f + Vector3.up*0.4f;

                    break;
                // With two occupants the arc goes over the other side of the tile.
                case 2:
                    tileCenterPosition = (Tiles.GetChild(PlayerPosition[ActivePlayer]).position +
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position) / 2 + Vector3.up * 3f
                 -  Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).right*0.6f;
                    nextTilePosition = Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).position -
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).right * 0.8f + Vector3.up * 0.4f -
                        Tiles.GetChild(PlayerPosition[ActivePlayer] + 1).right * 0.6f;
                    break;

            }

            // Each hop rises in 0.2 s to a point 3 units above the midpoint of the two tiles, then
            // drops in 0.2 s; with the 0.5 s wait a roll of 5 takes 2.5 s.
            LeanTween.move(Players[ActivePlayer].gameObject, tileCenterPosition, 0.2f).setEaseInCirc();
            LeanTween.move(Players[ActivePlayer].gameObject, nextTilePosition, 0.2f).setDelay(0.2f).setEaseOutCirc();

            PlayerPosition[ActivePlayer]++;
            LookAtCamera(ActivePlayer);
            yield return new WaitForSeconds(0.5f);

            // Checked after every hop, so the loop ends on the last tile before reading the tile
            // after it; leftover steps are dropped.
            if(PlayerPosition[ActivePlayer] == Tiles.childCount-1)
            {
                GameFinished = true;
                break;
            }
        }
        if (GameFinished)
        {
            GameCelebration();
        }
        else
        {
            // ActivePlayer advances only when play goes on, so on a win it still points at the
            // winner for CameraZoomInOnWinner.
            ActivePlayerIsNextPlayer();
            if (movementValue > 3)
            {
                CameraZoomOut();
            }
            // The 4 s zoom-out is still running while the next roll is shown.
            RollDice();
        }


        yield return null;
    }
    public void SetMovementValue(int diceValue)
    {
        // Given the dice result, hides the dice view and asks the question before any movement
        // happens.
        movementValue = diceValue;

        BlurEffect.SetActive(false);
        diceCamera.SetActive(false);

        StartCoroutine(AskQuestion());
        
        
    }

    public IEnumerator AskQuestion()
    {
        SetUpQuestion();
        // Reset so an answer left from the previous turn doesn't end the wait at once.
        givenAnswer = -1;
        while(givenAnswer == -1)
        {
            // Yielding any value just waits a frame, so givenAnswer is checked once per frame.
            yield return 10;
        }

        activePlayerAvatar.transform.parent.gameObject.SetActive(false);
        // Any non-zero answer counts as wrong: the turn passes with no movement.
        if (givenAnswer == 0)
        {            
            audioSource.Stop();
            audioSource.clip = correct;
            audioSource.Play();
            StartCoroutine(MovePlayer());
        }
        else
        {            
            audioSource.Stop();
            audioSource.clip = wrong;
            audioSource.Play();
            ActivePlayerIsNextPlayer();
            
            RollDice();
        }
    }
    public void SetUpQuestion()
    {
        StartCoroutine(questionController.SetUpQuestion(numberOfPossibleAnswers));
    }

   public void ActivePlayerIsNextPlayer()
    {
        // With one player ActivePlayer stays 0; otherwise it wraps, e.g. with three players 2 goes
        // to 0.
        if(Players.Count != 1)
        {
            ActivePlayer++;
            if (ActivePlayer == Players.Count)
            {
                ActivePlayer = 0;
            }
        }
    }

    public void GameCelebration()
    {
        audioSource.PlayOneShot(victoryTune);
        StartCoroutine(CameraZoomInOnWinner());

        // Reuses the dice prompt text object for the win message.
        diceRollScript.rollTheDiceText.GetComponent<TMP_Text>().text = "Congratulations";
        diceRollScript.rollTheDiceText.SetActive(true);
    }



    void CameraZoomIn()
    {
        // Aims at the tile one before the landing point, capped at child 20; from tile 18 a roll
        // of 5 gives 22, capped to 20.
        int targetTile = PlayerPosition[ActivePlayer] + movementValue - 1;
        if (targetTile > 20) // 21 is my total limit tiles
        {
            targetTile = 20;
        }
        // LookAt is applied and undone in the same frame only to read the angles it produces; the
        // camera then tweens there over 2.5 s while the field of view narrows from 26.1 to 18. The
        // saved rotation is what CameraZoomOut returns to.
        originalCameraRotation = myMainCamera.transform.localEulerAngles;
        myMainCamera.transform.LookAt(Tiles.GetChild(targetTile));
        targetCameraRotation = myMainCamera.transform.localEulerAngles;
        myMainCamera.transform.localEulerAngles = originalCameraRotation;
        
        LeanTween.rotateLocal(myMainCamera.gameObject, targetCameraRotation, 2.5f).setEase(myCurve);
        LeanTween.value(myMainCamera.gameObject, ChangeFieldOfView, 26.1f, 18f, 2.5f).setEase(myCurve);        
    }

    IEnumerator CameraZoomInOnWinner()
    {
        originalCameraRotation = myMainCamera.transform.localEulerAngles;

        myMainCamera.transform.LookAt(Players[ActivePlayer]);
        targetCameraRotation = myMainCamera.transform.localEulerAngles;
        myMainCamera.transform.localEulerAngles = originalCameraRotation;

        LeanTween.rotateLocal(myMainCamera.gameObject, targetCameraRotation, 3f).setEase(myCurve);
        // Narrows from whatever field of view the last zoom left down to 10 over 3 s.
        LeanTween.value(myMainCamera.gameObject, ChangeFieldOfView, myMainCamera.fieldOfView, 10f, 3f).setEase(myCurve);

        yield return null;
    }


    void CameraZoomOut()
    {
        // Reverses CameraZoomIn over 4 s, back to the rotation it saved earlier in the turn.
        LeanTween.rotateLocal(myMainCamera.gameObject, originalCameraRotation, 4f).setEase(myCurve);
        LeanTween.value(myMainCamera.gameObject, ChangeFieldOfView, 18f, 26.1f, 4f).setEase(myCurve);
    }

    public void ChangeFieldOfView(float val)
    {
        // Callback for the LeanTween.value field-of-view tweens.
        myMainCamera.fieldOfView = val;
    }
    public void PlayNumberSound(int index)
    {
        // index has to fall within numberSounds.
        audioSource.PlayOneShot(numberSounds[index]);
    }

    public string ReturnTeamsName()
    {
        return ListInGameOfAvatars[ActivePlayer].name;
    }

    public void ChangeInNumberOfPossibleAnswers(int _numberOfPossibleAnswers)
    {
        numberOfPossibleAnswers = _numberOfPossibleAnswers;
        // Three answers show the third answer slot (child 2) and widen the panel to 1200; any
        // other count hides it and uses 852.8. The stored count is what SetUpQuestion passes to
        // the question controller.
        if(numberOfPossibleAnswers == 3)
        {
            questionController.transform.GetChild(2).gameObject.SetActive(true);
            questionController.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(1200f, 514.4f);            
        }
        else
        {
            questionController.transform.GetChild(2).gameObject.SetActive(false);
            questionController.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(852.8f, 514.4f);
        }
    }

    public void SetTimeLimit(int timeLimit)
    {
    }

    public void ReceiveDiceOrCoinResult(int value)
    {
    }
}
