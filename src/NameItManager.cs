/*
 * Drives a find-and-name screen. On Awake it shows the operating system name, lists the microphone
 * devices with a marker on any that are recording, warns when none exist, and shows how many
 * objects remain. Clicked objects are counted once each through a set of found objects, and
 * hovering shows an object's name in a label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NameItManager : MonoBehaviour
{
    public TMP_Text OSVersionText;
    public TMP_Text listOfMicsText;
    public TMP_Text MicrophoneConnected;
    public TMP_Text ObjectTextLabel;
    public TMP_Text ObjectsLeftText;
    public int NumberOfObjects;


    public void Awake()
    {
        OSVersionText.text = SystemInfo.operatingSystem;

        string[] microphones = Microphone.devices;
        String MicText = "";

        // Each device takes one line, and a recording device gets "Active  -->" in front of its
        // name.
        for (var i = 0; i < microphones.Length; i++) {
            if (Microphone.IsRecording(microphones[i])) { MicText += "Active  -->"; }
            MicText += microphones[i] + Environment.NewLine;
        }
        listOfMicsText.text = MicText;

        // With no devices, the list stays empty and the warning is shown in red.
        if (microphones.Length == 0)
        {
            MicrophoneConnected.color = Color.red;
            MicrophoneConnected.text = "no Microphone Connected!";
        }

        ObjectsLeftText.text = "Objects left " + NumberOfObjects.ToString();
    }

    public void ChangeInObjects()
    {
        // This decrements with no check, so calling it directly bypasses the found-object set.
        NumberOfObjects--;
        ObjectsLeftText.text = "Objects left " + NumberOfObjects.ToString();
    }

    /// <summary>
    /// An object is found the first time it is clicked, and the count of objects left goes down.
    /// </summary>
    public void ObjectClicked(GameObject _target)
    {
        // HashSet.Add returns false for an object already found. Example: with NumberOfObjects 5,
        // clicking A twice and B once leaves 3.
        if (foundObjects.Add(_target))
        {
            ChangeInObjects();
        }
    }

    private readonly HashSet<GameObject> foundObjects = new HashSet<GameObject>();

    public void ShowMyName(string name)
    {
        ObjectTextLabel.text = name;
    }

    public void ClearName()
    {
        ObjectTextLabel.text = string.Empty;
    }
}
