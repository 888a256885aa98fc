using UnityEngine;

/// <summary>
/// The Grammar Reference pop-up panel: the page's grammar pictures, in English or in Greek.
/// </summary>
public class GrammarReferenceManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public RectTransform contentContainer;
    public GameObject picturePrefab;
    public bool isEnglish = true;

    public void InstantiateCanvas()
    {
        ShowMoreManager.ShowPictures(gameMaster.moduleLinks.ReturnGrammarReference_Image(isEnglish), contentContainer, picturePrefab);
    }

    /// <summary>The language button: the pictures of the other language.</summary>
    public void SwitchLanguage()
    {
        isEnglish = !isEnglish;
        InstantiateCanvas();
    }
}
