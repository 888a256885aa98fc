/*
 * Lets a TextMeshPro text respond to clicks on its `<link>` tags and highlight one link by
 * wrapping it in colour tags. CallTheLogic finds the link under the mouse and passes this
 * component to ListenAndReadLogic. CalculateLinkPoints stores the link's character range, and
 * AddColourText or AddColourTextS turn that range into positions in the raw markup string and
 * insert the colour tags. RemoveColourText takes them out again using the insert points saved by
 * the last add, so it assumes the text has not changed in between.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Serializable so that a list of ClickableText components and a parallel list of integer IDs can
/// be set in the Inspector.
/// </summary>
[Serializable]
public class ClickableSection
{
    public List<ClickableText> script;
    public List<int> IndexID;

}

public class ClickableText : MonoBehaviour
{
    public TMP_Text myText;
    public List<AudioClip> SoundFiles = new List<AudioClip>();

    public ListenAndReadLogic listenAndReadLogic;

    private const int LinkStartLenght = 9;
    private const int LinkEndLenght = 7;

    public int newLinkIndex;

    public bool readingInProgress;

    public TMP_LinkInfo linkInfo;
    public string linkId;
    public int StartIndex;
    public int EndIndex;

    public string tempString;
    
    public int insertPointEnd;
    public int insertPointStart;

    public int numberOfLinks;

    public bool beginningLinked;
    public bool endLinked;

    IEnumerator SoundCoroutine;

    public void CallTheLogic()
    {
        // Clicks are ignored while the play-all mode of the shared logic is running.
        if (!listenAndReadLogic.isPlayAllOn)
        {
            // Returns -1 when the mouse is over no link.
            newLinkIndex = TMP_TextUtilities.FindIntersectingLink(myText, Input.mousePosition, null);

            if (newLinkIndex > -1)
            {
                linkInfo = myText.textInfo.linkInfo[newLinkIndex];
                linkId = linkInfo.GetLinkID();

                listenAndReadLogic.FirstTextClickCall(this);
            }
        }
    }

    public void CalculateLinkPoints(int linkIndex)
    {
        linkInfo = myText.textInfo.linkInfo[linkIndex];
        linkId = linkInfo.GetLinkID();

        StartIndex = linkInfo.linkTextfirstCharacterIndex;
        // EndIndex is exclusive: the first character index plus the link text's length.
        EndIndex = StartIndex + linkInfo.GetLinkText().Length;
    }

    public void AddColourText(int linkId)
    {
        tempString = myText.text;
        
        // Character indices count only visible characters, so the markup of this link's opening
        // tag and of every earlier link's tags is added back. Example: linkId 2, EndIndex 15 gives
        // 3*9 + 2*7 + 15 = 56.
        insertPointEnd = insertPointEnd = (linkId + 1) * LinkStartLenght + linkId*LinkEndLenght + EndIndex;

        // The closing tag goes in first, so the earlier opening position is still correct when the
        // next insert happens.
        tempString = tempString.Insert(insertPointEnd, "</color>");

        // Same example with StartIndex 10: 27 + 14 + 10 = 51.
        insertPointStart = (linkId+1) * LinkStartLenght + linkId*LinkEndLenght + StartIndex;

        tempString = tempString.Insert(insertPointStart, "<color=blue>");

        myText.text = tempString;
    }

    public void AddColourTextS(string linkId)
    {
        tempString = myText.text;

        // Same calculation as AddColourText, with the ID parsed from the link ID string; int.Parse
        // throws if the ID is not numeric.
        insertPointEnd = (int.Parse(linkId) + 1) * LinkStartLenght + (int.Parse(linkId)* LinkEndLenght + EndIndex);

        tempString = tempString.Insert(insertPointEnd, "</color>");

        insertPointStart = (int.Parse(linkId) + 1) * LinkStartLenght + int.Parse(linkId) * LinkEndLenght + StartIndex;

        tempString = tempString.Insert(insertPointStart, "<color=blue>");

        myText.text = tempString;
    }
    public void RemoveColourText()
    {
        tempString = myText.text;
        
        // Removing the 12-character opening tag first moves the closing tag back to
        // insertPointEnd, so the order of the two removals matters.
        tempString = tempString.Remove(insertPointStart, 12);

        tempString = tempString.Remove(insertPointEnd, 8);

        myText.text = tempString;
    }

    
}
