using UnityEngine;

/// <summary>
/// A web link placed on a drawing. Its behaviour comes with the whiteboard work.
/// </summary>
public class WWWDrawButton : MonoBehaviour
{
    public string WebAddress;
    public Sprite normal;
    public void DeActivate() { }
}
