using UnityEngine;

/// <summary>
/// An area of a colouring task. Its behaviour comes with the interactive tasks work.
/// </summary>
public class ColoredObjectUI : MonoBehaviour
{
    public void SetID(int id) { }
}
