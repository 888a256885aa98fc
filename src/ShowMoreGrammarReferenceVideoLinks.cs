/*
 * Holds a module's extra resources (show-more sprites, English and Greek grammar-reference
 * sprites, a video clip, and captions as text or image) and hands them out through plain getters.
 * SetupModuleLinks takes the GameMaster and applies its SettingsManager values: the scroll speed
 * goes onto the scroll rect's sensitivity, and volume and pitch, as percentages, go onto this
 * object's AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowMoreGrammarReferenceVideoLinks : MonoBehaviour
{
    public List<Sprite> showMore = new List<Sprite>();
    public List<Sprite> grammarReferenceEnglish = new List<Sprite>();
    public List<Sprite> grammarReferenceGreek = new List<Sprite>();
    public GameMaster gameMaster;

    public UnityEngine.Video.VideoClip video;

    public TextAsset captionsTXT;
    public Sprite captionsImage;

    public bool disableWordList;
    public GameObject GameCanvasScrollBar;
    public GameObject DrawAreaScrolable;
    public GameObject DrawAreaStatic;


    public RectTransform ScrollAreaRect;

    public void SetupModuleLinks(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;

        SettingsManager sManager = gameMaster.GetComponent<SettingsManager>();


        // 20 and 100 are treated as defaults and skipped, so in those cases the components keep
        // their own inspector values.
        if (ScrollAreaRect && sManager.scrollSpeed != 20)
        {
            ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().scrollSensitivity = gameMaster.GetComponent<SettingsManager>().scrollSpeed;
        }

        if (GetComponent<AudioSource>())
        {
            if (sManager.volume != 100)
            {
                // Volume is a percentage, so 50 gives 0.5.
                GetComponent<AudioSource>().volume = sManager.volume / 100f;
            }

            // Any pitch other than 100 is applied divided by 100, so 150 gives 1.5.
            if (sManager.pitch != 100)
            {
                GetComponent<AudioSource>().pitch = sManager.pitch / 100f;
            }
        }
    }

    public Sprite ReturnCaptions_Image() => captionsImage;
    public TextAsset ReturnCaptions_TXT() => captionsTXT;

    /// <summary>
    /// A false argument selects the Greek list.
    /// </summary>
    public List<Sprite> ReturnGrammarReference_Image(bool isEnglish = true)
    {
        if (isEnglish)
            return grammarReferenceEnglish;
        else
            return grammarReferenceGreek;
    }

    public List<Sprite> ReturnShowMore_Image() => showMore;

    public UnityEngine.Video.VideoClip ReturnVideo() => video;

}
