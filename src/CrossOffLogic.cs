/*
 * Adapts a set of CrossOffComponent objects to IInteractiveModuleLogic by forwarding show-all and
 * restore requests to each component in list order. Check always returns false and hasShowAll
 * always returns true, while the remaining members do nothing or only report Modules.CrossOff.
 */
using UnityEngine;
using System;
using UnityEngine.Video;
using System.Collections.Generic;
using System.Collections;

public class CrossOffLogic : MonoBehaviour, IInteractiveModuleLogic {
  public GameMaster gameMaster;

  public List<CrossOffComponent> CrossOffComponents = new List<CrossOffComponent>();
  public AudioSource audioSource;
  IEnumerator PlayingAudioCoroutine;
  public ShowMoreGrammarReferenceVideoLinks moduleLinks;
  public void PassGameMaster(GameMaster theGameMaster){
    gameMaster = theGameMaster;
  }
  public bool Check(bool isCheckPressed, bool playSound){
    return false;
  }
  public bool hasShowAll(){
    return true;
  }
  /// <summary>
  /// Each component hides itself unless the player had selected it, so the revealed answers
  /// disappear while the player's own choices remain.
  /// </summary>
  public void ReInstatePlayerSelections(){
    for (int i=0; i<CrossOffComponents.Count;i++){
      CrossOffComponents[i].HideIfWasNotSelected();
    }
  }

  public bool ShouldCheckReActivate(){
    return false;
  }
  public void ShowAll(bool isShowAllPressed){
    for (int i=0; i<CrossOffComponents.Count;i++){
      CrossOffComponents[i].ShowAll();
    }
  }
  public void TasksToStopWhenSceneUnloads(){
  }
  public Modules ReturnModuleType(){
    return Modules.CrossOff;
  }
  public void StartCelebration(){
  }
  public void SecondarySoundWantsMainTrackToPause(){
  }
  public void RegisterAnAction(int index, Action action){
  }
}
