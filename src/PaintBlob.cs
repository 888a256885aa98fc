using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drop of paint thrown by the brush: it takes the colour, flies off and lands where it dries away.
/// </summary>
public class PaintBlob : MonoBehaviour
{
    /// <summary>On the page: it flies to the target and stays on the white background.</summary>
    public IEnumerator BlobsLife(Vector3 targetPosition, Transform whiteBackground, Color colour)
    {
        GetComponent<SpriteRenderer>().color = colour;
        LeanTween.move(gameObject, targetPosition, 0.3f).setEaseOutCirc();
        yield return new WaitForSeconds(0.3f);
        transform.SetParent(whiteBackground, true);
    }

    /// <summary>From the cursor: it flies the way the brush moved, lands in the container and fades.</summary>
    public IEnumerator BlobsLifeUI(Vector2 direction, Transform blobContainer, Color colour)
    {
        gameObject.SetActive(true);
        GetComponent<Image>().color = colour;
        transform.SetParent(blobContainer, true);
        LeanTween.move(gameObject, transform.position - (Vector3)direction, 0.3f).setEaseOutCirc();
        yield return new WaitForSeconds(0.3f);
        LeanTween.alpha(gameObject, 0, 1f);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
