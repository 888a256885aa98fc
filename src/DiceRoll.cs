using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The die of the 3D board game: it waits to be thrown, rolls, says its number and reports it to
/// the game, which moves the active team by it.
/// </summary>
public class DiceRoll : MonoBehaviour
{
    public BoardGameManager boardGameManager;
    public GameObject rollTheDiceText;
    public int result;
    private bool isRollable;

    public IEnumerator RollableDice_coroutine()
    {
        rollTheDiceText.GetComponent<TMP_Text>().text = "Team " + boardGameManager.ReturnTeamsName() + ", roll the dice";
        rollTheDiceText.SetActive(true);
        isRollable = true;
        while (isRollable)
        {
            yield return null;
        }
        rollTheDiceText.SetActive(false);
        LeanTween.rotateAroundLocal(gameObject, Vector3.right, 720, 1f).setEaseOutCirc();
        yield return new WaitForSeconds(1.2f);
        boardGameManager.PlayNumberSound(result - 1);
        boardGameManager.SetMovementValue(result);
    }

    /// <summary>The throw: a number from 1 to 6.</summary>
    public void Roll()
    {
        if (!isRollable) { return; }
        result = Random.Range(1, 7);
        isRollable = false;
    }
}
