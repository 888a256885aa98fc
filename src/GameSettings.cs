/*
 * Holds a BookPreferences reference and a book name set in the Inspector; Awake does nothing.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public BookPreferences myBookPreferences;
    public string bookName;

    private void Awake()
    {

    }

}
