using UnityEngine;

/// <summary>
/// A highlight square of the whiteboard. Its behaviour comes with the whiteboard work.
/// </summary>
public class HighlightSquare : MonoBehaviour
{

}
