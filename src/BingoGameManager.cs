using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Holds no state or behaviour.
/// </summary>
public class BingoGameManager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
