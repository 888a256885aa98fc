using UnityEngine;

/// <summary>
/// The Captions pop-up panel. Its behaviour comes with the pop-up panels work.
/// </summary>
public class CaptionsManager : MonoBehaviour
{
    public void InstantiateCanvas() { }
}
