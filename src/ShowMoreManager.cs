using UnityEngine;

/// <summary>
/// The Show More pop-up panel. Its behaviour comes with the pop-up panels work.
/// </summary>
public class ShowMoreManager : MonoBehaviour
{
    public void InstantiateCanvas() { }
}
