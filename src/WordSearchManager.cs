using UnityEngine;

/// <summary>
/// The Word Search pop-up panel. Its behaviour comes with the pop-up panels work.
/// </summary>
public class WordSearchManager : MonoBehaviour
{
    public bool itemsHidden;
    public MyTabButton TheTabthatWeResetTo;
    public GameObject ExitButton;
    public Sprite OrangeFrame;
    public Sprite OrangeFrameWithExit;
    public void ResetTheSearchTab() { }
    public void InstantiateCanvas() { }
}
