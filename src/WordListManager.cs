using UnityEngine;

/// <summary>
/// The Word List pop-up panel. Its behaviour comes with the pop-up panels work.
/// </summary>
public class WordListManager : MonoBehaviour
{
    public TextAsset LoadedTextAsset;
    public void AttemptToLoadWordListTextAsset(PageManager pageManager) { }
    public void InstantiateCanvas() { }
}
