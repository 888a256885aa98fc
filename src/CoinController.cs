using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The coin of the simple board game: it comes out for the active team, which throws it; heads (1)
/// or tails (0), and the game moves the team's pawn by it.
/// </summary>
public class CoinController : MonoBehaviour, IPointerDownHandler
{
    public SimpleBoardGameUI1 game;
    public Sprite heads, tails;
    public int result;
    private bool isPlaced;

    public void PlaceCoin()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, Vector3.one, 0.4f).setEaseOutBounce();
        isPlaced = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isPlaced) { return; }
        isPlaced = false;
        StartCoroutine(Throw_coroutine());
    }

    private IEnumerator Throw_coroutine()
    {
        result = Random.Range(0, 2);
        LeanTween.rotateAroundLocal(gameObject, Vector3.right, 1080, 1f).setEaseOutCirc();
        yield return new WaitForSeconds(1f);
        GetComponent<Image>().sprite = result == 1 ? heads : tails;
        yield return new WaitForSeconds(0.5f);
        LeanTween.scale(gameObject, Vector3.zero, 0.3f);
        game.MovePlayer(result);
    }
}
