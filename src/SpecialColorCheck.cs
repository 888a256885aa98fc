using UnityEngine;

/// <summary>
/// A colouring check of its own kind. Its behaviour comes with the interactive tasks work.
/// </summary>
public class SpecialColorCheck : MonoBehaviour
{
    public bool MassCheck(bool isCheckPressed, bool playSound) { return false; }
    public void MassCheckUncheck() { }
    public void ReInstatePlayerSelections() { }
    public void DisableChecks() { }
}
