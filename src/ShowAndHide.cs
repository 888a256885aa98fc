/*
 * Toggles, shows or hides every GameObject in targets; in TMP mode, toggling instead flips each
 * target's TMP_Text enabled state and leaves the objects active.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ShowAndHide : MonoBehaviour
{
    public List<GameObject> targets = new List<GameObject>();
    public bool disableTMPComponentsInstead;

    public void ShowHide()
    {
        // Outside TMP mode the toggle reads activeInHierarchy, so a target hidden only by an
        // inactive parent counts as off and gets activated.
        for (int i = 0; i < targets.Count; i++)
        {
            if(disableTMPComponentsInstead) {

                targets[i].GetComponent<TMP_Text>().enabled = !targets[i].GetComponent<TMP_Text>().enabled;

            } else 
            targets[i].SetActive(!targets[i].activeInHierarchy);
        }
    }

    public void Show()
    {   
        for (int i = 0; i < targets.Count; i++)
        {

            targets[i].SetActive(true);
            
        }
    }
    public void Hide()
    {
        for (int i = 0; i < targets.Count; i++)
        {

            targets[i].SetActive(false);
            
        }
    }

}
