using UnityEngine;

/// <summary>
/// The celebration when a task is all right. Its behaviour comes with the interactive tasks work.
/// </summary>
public class TaskCelebrationManager : MonoBehaviour
{
    public void StartCelebration() { }
}
