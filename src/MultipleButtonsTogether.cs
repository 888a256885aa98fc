/*
 * Holds a title text, button transforms and total size values for a button group.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class MultipleButtonsTogether : MonoBehaviour {
    public int ComponentsTotalHeight;
    public int ComponentsTotalLength;
    public TMP_Text titleText;
    public List<Transform> buttonList;
}
