/*
 * Joins dots of groupA to dots of groupB one to one. PointClicked holds the first pressed dot
 * until a dot of the other group is pressed, then Join draws the line and records the pair in
 * links, keyed by the groupA dot. Check compares links with the order of the two lists, and
 * ShowAll copies links so ReInstatePlayerSelections can put them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lines between two groups: a press on a dot of one group and then on a dot of the other joins
/// them. Dots are paired by their order in the two lists. Check colours each line green or red;
/// Show All draws the right lines and releasing it brings back the child's.
/// </summary>
public class SimpleLineJoiner : MonoBehaviour, IInteractiveModuleLogic
{
    public List<SimpleDotLink> groupA = new List<SimpleDotLink>();
    public List<SimpleDotLink> groupB = new List<SimpleDotLink>();
    public GameObject linePrefab;
    public Transform linesContainer;
    public AudioClip Correct, Wrong;
    /// <summary>
    /// The dot pressed first, waiting for a dot of the other group; null when none is waiting.
    /// </summary>
    private SimpleDotLink pendingDot;
    /// <summary>
    /// Each joined pair, keyed by its groupA dot; Join keeps every dot in at most one pair.
    /// </summary>
    private readonly Dictionary<SimpleDotLink, SimpleDotLink> links = new Dictionary<SimpleDotLink, SimpleDotLink>();
    /// <summary>
    /// The child's pairs as they were when ShowAll ran.
    /// </summary>
    private Dictionary<SimpleDotLink, SimpleDotLink> childsLinks;
    private GameMaster gameMaster;

    public void PointClicked(GameObject dotObject)
    {
        SimpleDotLink dot = dotObject.GetComponent<SimpleDotLink>();
        // A press on the same group as the waiting dot replaces it, so two dots of one group are
        // never joined.
        if (pendingDot == null || pendingDot.isGroupA == dot.isGroupA)
        {
            pendingDot = dot;
            return;
        }
        // Whichever order the two were pressed in, the groupA dot goes first and becomes the key.
        Join(dot.isGroupA ? dot : pendingDot, dot.isGroupA ? pendingDot : dot);
        pendingDot = null;
        // Relies on PassGameMaster having run first.
        gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
    }

    private void Join(SimpleDotLink a, SimpleDotLink b)
    {
        Unjoin(a);
        // Frees b from any other groupA dot; the pairs are copied first because Unjoin removes
        // entries from links while they are being walked.
        foreach (KeyValuePair<SimpleDotLink, SimpleDotLink> link in new List<KeyValuePair<SimpleDotLink, SimpleDotLink>>(links)) { if (link.Value == b) { Unjoin(link.Key); } }
        GameObject line = MatchLogic.DrawLine(linePrefab, linesContainer, a.transform.position, b.transform.position);
        a.lineConnected = b.lineConnected = line;
        links[a] = b;
    }

    private void Unjoin(SimpleDotLink a)
    {
        // A dot with no line is left as it is.
        if (!links.TryGetValue(a, out SimpleDotLink b)) { return; }
        Destroy(a.lineConnected);
        a.lineConnected = b.lineConnected = null;
        links.Remove(a);
    }

    /// <summary>
    /// Right when both dots sit at the same index: groupA[2] joined to groupB[2] is right, joined
    /// to groupB[0] is wrong.
    /// </summary>
    private bool IsRight(SimpleDotLink a) => groupA.IndexOf(a) == groupB.IndexOf(links[a]);

    public bool Check(bool isCheckPressed, bool playSound)
    {
        // All right only when every groupA dot has a line: with 3 dots and 2 lines the result is
        // false even if both lines are right.
        bool allRight = links.Count == groupA.Count;
        foreach (SimpleDotLink a in links.Keys)
        {
            allRight &= IsRight(a);
            // Without a Check press the lines go back to black.
            a.lineConnected.GetComponent<Image>().color = !isCheckPressed ? Color.black : IsRight(a) ? Color.green : Color.red;
        }
        if (isCheckPressed && playSound) { GetComponent<AudioSource>().PlayOneShot(allRight ? Correct : Wrong); }
        return allRight;
    }

    public void ShowAll(bool isShowAllPressed)
    {
        // The copy is taken before the right lines are drawn, since Join removes any line a dot
        // already has.
        childsLinks = new Dictionary<SimpleDotLink, SimpleDotLink>(links);
        for (int i = 0; i < groupA.Count; i++) { Join(groupA[i], groupB[i]); }
    }

    public void ReInstatePlayerSelections()
    {
        // Clears the right lines that ShowAll drew, then redraws the pairs it copied.
        foreach (SimpleDotLink a in groupA) { Unjoin(a); }
        foreach (KeyValuePair<SimpleDotLink, SimpleDotLink> link in childsLinks) { Join(link.Key, link.Value); }
    }

    public void PassGameMaster(GameMaster theGameMaster) { gameMaster = theGameMaster; }
    public bool hasShowAll() { return true; }
    /// <summary>
    /// Check is offered again only while at least one line exists.
    /// </summary>
    public bool ShouldCheckReActivate() { return links.Count > 0; }
    public Modules ReturnModuleType() { return Modules.ShowLogic; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration() { }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action action) { }
}
