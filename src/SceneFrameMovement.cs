/*
 * Steps through a strip of film frames. The frame being moved to is animated into full colour, the
 * frame it leaves fades to sepia and grey, and the strip slides so the new frame comes into view.
 * Start greys every frame but the first, without animation. MoveOne and MoveTheFrame change
 * position by an offset, and BackToTheStart returns to frame 0. With moveFreely the strip moves on
 * both axes to place the frame relative to scrollArea's height; otherwise only x changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Coffee.UIEffects;

public class SceneFrameMovement : MonoBehaviour {

    /// <summary>
    /// Inactive speech bubbles are tinted grey and their text black, both at half alpha.
    /// </summary>
    Color disabledGrey = new Color (.5f, .5f, .5f, 0.5f);
    Color disabledBlack = new Color (0, 0, 0, 0.5f);

    /// <summary>
    /// Start and end values of the UIShiny sweep played over the play button of a frame that has
    /// just been coloured.
    /// </summary>
    float shineStartPosition = 0.349f;
    float shineEndPosition = 0.692f;
    /// <summary>
    /// Index in filmFrameDetails of the frame currently in colour. It defaults to 0, which Start
    /// takes to be the coloured frame.
    /// </summary>
    public int position;
    private RectTransform rectTransform;

    public LeanTweenType easeType;
    public AudioSource audioSource;
    public AnimationCurve mycurve;
    public FilmFrameDetails[] filmFrameDetails;
    public bool moveFreely;
    public RectTransform scrollArea;

    // Start is called before the first frame update
    public void Start () {
        if (moveFreely) {
            // The target places frame 0 half the scroll area's height below the strip's origin.
            // With a height of 600 and the frame at (300, -100), the strip moves to (-300, -200).
            LeanTween.moveLocal (gameObject, Vector2.down * scrollArea.rect.height / 2 - (filmFrameDetails[0].transform as RectTransform).anchoredPosition, 1f).setEase (mycurve);
        }

        rectTransform = transform as RectTransform;

        //Grey Out all panels but first
        for (int i = 1; i < filmFrameDetails.Length; i++) {
            for (int a = 0; a < filmFrameDetails[i].Images.Length; a++) {
                UIEffect sepiaEffect = filmFrameDetails[i].Images[a].GetComponent<UIEffect> ();
                // effectFactor 1 and colorFactor 0.1 are the end values AnimateToGrey tweens to,
                // so frames look the same whether they were greyed here or by animation.
                sepiaEffect.effectFactor = 1;
                sepiaEffect.colorFactor = 0.1f;

            }

            for (int j = 0; j < filmFrameDetails[i].SpeachBubbles.Length; j++) {
                // Every child of a bubble is read as TMP_Text, so each child needs that component.
                filmFrameDetails[i].SpeachBubbles[j].GetComponent<Image> ().color = disabledGrey;
                for (int k = 0; k < filmFrameDetails[i].SpeachBubbles[j].transform.childCount; k++) {
                    filmFrameDetails[i].SpeachBubbles[j].transform.GetChild (k).GetComponent<TMP_Text> ().color = disabledBlack;
                }
            }

            // A frame may be a picture only, with no SinglePlayButton, as AnimateToGrey allows.
            if (filmFrameDetails[i].SinglePlayButton) {
                filmFrameDetails[i].SinglePlayButton.gameObject.SetActive (false);
            }

        }

    }

    public void MoveOne (int value) {
        MoveTheFrame (value, true);
    }

    /// <summary>
    /// Any playing audio is stopped first, even when the move is then refused.
    /// </summary>
    public void MoveTheFrame (int value, bool showSoloPlayButton) {

        if (audioSource.isPlaying) {
            audioSource.Stop ();
        }

        // The move runs only if the new index stays inside filmFrameDetails; with 5 frames at
        // position 4, an offset of +1 is ignored.
        if (position + value >= 0 && position + value < filmFrameDetails.Length) {
            Debug.Log ("moving by " + value);

            if (moveFreely) {
                LeanTween.moveLocal (gameObject, Vector2.down * scrollArea.rect.height / 2 - (filmFrameDetails[value + position].transform as RectTransform).anchoredPosition, 1.4f).setEase (mycurve);
            } else {
                // Without moveFreely only local x changes: it is set to minus the target frame's
                // anchored x, which cancels that frame's offset within the strip.
                LeanTween.moveLocalX (gameObject, -(filmFrameDetails[value + position].transform as RectTransform).anchoredPosition.x, 1.4f).setEase (mycurve);
            }

            // Greying uses the old index, so it has to run before position is updated below.
            AnimateToGrey (position);

            BringToColor (position + value, showSoloPlayButton);

            position += value;

        }

    }

    /// <summary>
    /// The image tweens start from the coloured values rather than the current ones: effectFactor
    /// goes from 0 to 1 over one second and colorFactor from 0 to 0.1 over 1.4 seconds. Bubbles
    /// fade to disabledGrey, their text drops to half alpha, and the play button is hidden at once.
    /// </summary>
    void AnimateToGrey (int index) {
        //picture 
        for (int i = 0; i < filmFrameDetails[index].Images.Length; i++) {
            UIEffect sepiaEffect = filmFrameDetails[index].Images[i].GetComponent<UIEffect> ();
            LeanTween.value (filmFrameDetails[index].Images[i].gameObject, 0, 1, 1.0f).setOnUpdate ((float val) => {
                sepiaEffect.effectFactor = val;
            }).setEaseInOutSine ();

            LeanTween.value (filmFrameDetails[index].Images[i].gameObject, 0, 0.1f, 1.4f).setOnUpdate ((float val) => {
                sepiaEffect.colorFactor = val;
            }).setEaseInOutSine ();
        }
        //speachBubble
        for (int j = 0; j < filmFrameDetails[index].SpeachBubbles.Length; j++) {
            LeanTween.color (filmFrameDetails[index].SpeachBubbles[j].GetComponent<RectTransform> (), disabledGrey, 1.4f);
            for (int k = 0; k < filmFrameDetails[index].SpeachBubbles[j].transform.childCount; k++) {
                LeanTweenExt.LeanAlphaText (filmFrameDetails[index].SpeachBubbles[j].transform.GetChild (k).GetComponent<TMP_Text> (), .5f, 1.4f);
            }
        }

        //hide singlePlayButtons
        if (filmFrameDetails[index].SinglePlayButton) {
            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Reverses those tweens over 1.4 seconds with an ease-out, turns bubbles white and their text
    /// fully opaque, and shows the play button only when showSoloPlayButton is set.
    /// </summary>
    void BringToColor (int index, bool showSoloPlayButton) {

        for (int i = 0; i < filmFrameDetails[index].Images.Length; i++) {
            UIEffect sepiaEffect = filmFrameDetails[index].Images[i].GetComponent<UIEffect> ();
            LeanTween.value (filmFrameDetails[index].Images[i].gameObject, 1, 0, 1.4f).setOnUpdate ((float val) => {
                sepiaEffect.effectFactor = val;
            }).setEaseOutCubic ();

            LeanTween.value (filmFrameDetails[index].Images[i].gameObject, 0.1f, 0, 1.4f).setOnUpdate ((float val) => {
                sepiaEffect.colorFactor = val;
            }).setEaseOutCubic ();
        }

        for (int j = 0; j < filmFrameDetails[index].SpeachBubbles.Length; j++) {
            LeanTween.color (filmFrameDetails[index].SpeachBubbles[j].GetComponent<RectTransform> (), Color.white, 1.4f);
            if (filmFrameDetails[index].SpeachBubbles[j]) {
                for (int k = 0; k < filmFrameDetails[index].SpeachBubbles[j].transform.childCount; k++) {
                    LeanTweenExt.LeanAlphaText (filmFrameDetails[index].SpeachBubbles[j].transform.GetChild (k).GetComponent<TMP_Text> (), 1, 1.4f);
                }
            }

        }

        if (showSoloPlayButton && filmFrameDetails[index].SinglePlayButton) {
            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive (true);
            // The play button needs a second child, and the shine is skipped if that child has no
            // UIShiny. The shine waits 1.4 seconds for the colour fade, sweeps from 0.349 to 0.692
            // over one second, then at 2.4 seconds runs from 0 to 0.349 in 0.2 seconds.
            UIShiny uiShiny = filmFrameDetails[index].SinglePlayButton.transform.GetChild (1).GetComponent<UIShiny> ();
            if (uiShiny) {
                LeanTween.value (filmFrameDetails[index].SinglePlayButton.transform.GetChild (1).gameObject, shineStartPosition, shineEndPosition, 1).setOnUpdate ((float val) => {
                    uiShiny.effectFactor = val;
                }).setEaseInOutSine ().setDelay (1.4f);

                LeanTween.value (filmFrameDetails[index].SinglePlayButton.transform.GetChild (1).gameObject, 0, shineStartPosition, 0.2f).setOnUpdate ((float val) => {
                    uiShiny.effectFactor = val;
                }).setEaseOutSine ().setDelay (2.4f);
            }

        }

        //show singlePlayButtons
        if (filmFrameDetails[index].SinglePlayButton & showSoloPlayButton) {

            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive (true);

        }

    }

    /// <summary>
    /// Returns false and does nothing when already at frame 0 with the parent at y 0. Otherwise it
    /// greys the current frame, resets position and the parent's offset, slides back over
    /// transitiontime (1.45 seconds by default), recolours frame 0 without its play button, greys
    /// the last frame and returns true.
    /// </summary>
    public bool BackToTheStart (float transitiontime = 1.45f) {
        if ((position != 0) || (transform.parent.GetComponent<RectTransform> ().anchoredPosition.y != 0)) {

            if (position != 0) {
                AnimateToGrey (position);
            }
            position = 0;

            // The parent's offset is set to zero at once, while the strip itself is tweened.
            transform.parent.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;

            if (moveFreely) {
                LeanTween.moveLocal (gameObject, Vector2.down * scrollArea.rect.height / 2 - (filmFrameDetails[0].transform as RectTransform).anchoredPosition, transitiontime).setEase (mycurve);
            } else {
                LeanTween.moveLocalX (gameObject, -(filmFrameDetails[0].transform as RectTransform).anchoredPosition.x, transitiontime).setEase (mycurve);
            }
            BringToColor (0, false);

            AnimateToGrey (filmFrameDetails.Length - 1);
            return true;

        } else {

            return false;
        }

    }

}
