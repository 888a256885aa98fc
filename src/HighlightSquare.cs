using UnityEngine;

/// <summary>
/// A highlight square that the whiteboard lists; nothing in the scripts acts on it.
/// </summary>
public class HighlightSquare : MonoBehaviour
{
}
