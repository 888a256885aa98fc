using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A matching task: a press on a sender dot and then on a receiver dot (or the other way round)
/// draws a line between them; sender i matches receiver i. Each link has a solo check, and Check
/// checks them all; Show All draws the right links and releasing it brings back the child's.
/// </summary>
public class MatchLogic : MonoBehaviour, IInteractiveModuleLogic
{
    public List<MatchDot> Senders = new List<MatchDot>();
    public List<MatchDot> Receivers = new List<MatchDot>();
    public bool oneToOne = true;
    public GameObject linePrefab;
    public Transform linesContainer;
    public AudioClip Correct, Wrong;
    private MatchDot pendingDot;
    private int[] childsLinks;
    private GameMaster gameMaster;

    public void DotClicked(MatchDot dot)
    {
        if (pendingDot == null || pendingDot.isReceiver == dot.isReceiver)
        {
            pendingDot = dot;
            return;
        }
        MatchDot sender = dot.isReceiver ? pendingDot : dot, receiver = dot.isReceiver ? dot : pendingDot;
        pendingDot = null;
        Link(sender, receiver);
        gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
    }

    private void Link(MatchDot sender, MatchDot receiver)
    {
        Unlink(sender);
        foreach (MatchDot other in Senders) { if (other.linkedID == receiver.ID) { Unlink(other); } }
        GameObject line = DrawLine(linePrefab, linesContainer, sender.transform.position, receiver.transform.position);
        sender.lineConnected = receiver.lineConnected = line;
        sender.linkedID = receiver.ID;
        receiver.linkedID = sender.ID;
        sender.soloCheckButton.gameObject.SetActive(true);
        sender.soloCheckButton.ChangeToCheckBlue();
        sender.soloCheckButton.isSelected = false; // a new link is not checked yet
    }

    /// <summary>A copy of the line prefab stretched from one point to the other.</summary>
    public static GameObject DrawLine(GameObject linePrefab, Transform container, Vector3 from, Vector3 to)
    {
        GameObject line = Instantiate(linePrefab, container);
        RectTransform rect = (RectTransform)line.transform;
        rect.position = (from + to) / 2;
        rect.sizeDelta = new Vector2(Vector3.Distance(from, to), rect.sizeDelta.y);
        rect.eulerAngles = new Vector3(0, 0, Mathf.Atan((to.y - from.y) / (to.x - from.x)) * Mathf.Rad2Deg);
        return line;
    }

    private void Unlink(MatchDot sender)
    {
        if (sender.linkedID == -1) { return; }
        Destroy(sender.lineConnected);
        Receivers[sender.linkedID].linkedID = -1;
        sender.linkedID = -1;
        sender.soloCheckButton.gameObject.SetActive(false);
    }

    public void SoloCheckIsSelected(bool isSelected) { }

    public void PlayCorrect() { GetComponent<AudioSource>().PlayOneShot(Correct); }
    public void PlayWrong() { GetComponent<AudioSource>().PlayOneShot(Wrong); }

    /// <summary>When every sender is linked right and checked, the task is done.</summary>
    public void AreAllTheSoloChecksGreen()
    {
        foreach (MatchDot sender in Senders)
        {
            if (sender.linkedID != sender.ID || !sender.soloCheckButton.isSelected) { return; }
        }
        StartCelebration();
    }

    public bool Check(bool isCheckPressed, bool playSound)
    {
        bool allRight = true;
        foreach (MatchDot sender in Senders)
        {
            allRight &= sender.linkedID == sender.ID; // an unlinked pair is not right
            if (sender.linkedID == -1) { continue; }
            if (sender.soloCheckButton.isSelected != isCheckPressed) { sender.SoloCheckPressed1(false); }
        }
        if (isCheckPressed && playSound) { if (allRight) { PlayCorrect(); } else { PlayWrong(); } }
        return allRight;
    }

    public void ShowAll(bool isShowAllPressed)
    {
        childsLinks = Senders.ConvertAll(sender => sender.linkedID).ToArray();
        foreach (MatchDot sender in Senders) { Link(sender, Receivers[sender.ID]); }
    }

    public void ReInstatePlayerSelections()
    {
        foreach (MatchDot sender in Senders) { Unlink(sender); }
        for (int i = 0; i < Senders.Count; i++) { if (childsLinks[i] != -1) { Link(Senders[i], Receivers[childsLinks[i]]); } }
    }

    public void PassGameMaster(GameMaster theGameMaster) { gameMaster = theGameMaster; }
    public bool hasShowAll() { return true; }
    public bool ShouldCheckReActivate() { return Senders.Exists(sender => sender.linkedID != -1); }
    public Modules ReturnModuleType() { return Modules.ShowLogic; }
    public void TasksToStopWhenSceneUnloads() { }
    public void StartCelebration()
    {
        TaskCelebrationManager taskCelebrationManager = GetComponent<TaskCelebrationManager>();
        if (taskCelebrationManager != null) { taskCelebrationManager.StartCelebration(); }
    }
    public void SecondarySoundWantsMainTrackToPause() { }
    public void RegisterAnAction(int index, Action action) { }
}
