/*
 * In game mode, Awake hides the first child and shows the second; otherwise it leaves both as they
 * are.
 */
using UnityEngine;

public class AreWeInGameMode : MonoBehaviour
{

    public void Awake()
    {
        if(BookNavigation.isGameMode)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }

    }


}
