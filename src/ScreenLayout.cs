/*
 * Holds header, body and footer heights in 1080p units and, at Start, stores the screen size as
 * ratios of 1920x1080.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLayout : MonoBehaviour {
    public float HeaderHeight = 150;
    public float BodyHeight = 750;
    public float FooterHeight = 170;
    const float HDHeight = 1080;
    const float HDWidth = 1920;

    public float widthAnalogy;
    public float lengthAnalogy;

    void Start() {
        // For example, a 1280x720 screen gives about 0.667 for both ratios.
        widthAnalogy = Screen.width / HDWidth;
        lengthAnalogy = Screen.height / HDHeight;
    }

    // Update is called once per frame
    void Update() {

    }
}
