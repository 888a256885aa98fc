using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The main menu's video view player: it plays the chosen video at the chosen speed and stops it
/// when the view is left.
/// </summary>
public class VideoManager : MonoBehaviour
{
    public VideoPlayer videoPlayer;

    public void PlayVideo(VideoClip clip)
    {
        videoPlayer.clip = clip;
        videoPlayer.Play();
    }

    public void ChangeInSpeed(float speed)
    {
        videoPlayer.playbackSpeed = speed;
    }

    public void OnDisable()
    {
        videoPlayer.Stop();
    }
}
