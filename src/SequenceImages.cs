using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame-by-frame animation (an explosion): its image shows each sprite in turn, then hides.
/// </summary>
public class SequenceImages : MonoBehaviour
{
    public Sprite[] frames;
    public float frameTime = 0.05f;

    public void PlaySequence()
    {
        StartCoroutine(Play_coroutine());
    }

    private IEnumerator Play_coroutine()
    {
        Image image = GetComponent<Image>();
        image.enabled = true;
        foreach (Sprite frame in frames)
        {
            image.sprite = frame;
            yield return new WaitForSeconds(frameTime);
        }
        image.enabled = false;
    }
}
