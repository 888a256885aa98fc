using UnityEngine;

/// <summary>
/// Covers everything outside a peek panel. Its behaviour comes with the whiteboard work.
/// </summary>
public class PeekCoverScreen : MonoBehaviour
{
    public void CoverNonPeekArea() { }
}
