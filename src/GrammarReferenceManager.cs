using UnityEngine;

/// <summary>
/// The Grammar Reference pop-up panel. Its behaviour comes with the pop-up panels work.
/// </summary>
public class GrammarReferenceManager : MonoBehaviour
{
    public void InstantiateCanvas() { }
}
