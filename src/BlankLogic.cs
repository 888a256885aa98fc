/*
 * Implements IInteractiveModuleLogic with no behaviour: each query returns false, null or
 * Modules.NoneSelected, and each command does nothing. Its only effect is that Start sets
 * BookNavigation.goStraightToTent to true, as ColorInLogic also does.
 */
using UnityEngine;
using System;

using UnityEngine.Video;

public class BlankLogic : MonoBehaviour, IInteractiveModuleLogic {
  GameMaster gameMaster;
   
  public void Start(){
    BookNavigation.goStraightToTent = true;
  }
  /// <summary>
  /// The game master is stored but never read in this class.
  /// </summary>
  public void PassGameMaster(GameMaster theGameMaster){
    gameMaster = theGameMaster;
  }
  public bool Check(bool isCheckPressed, bool playSound){
    return false;
  }
  public bool hasShowAll(){
    return false;
  }
  public void PauseMedia(){
  }
  public void PlayMedia(){
  }
  public void ReInstatePlayerSelections(){
  }
  public AudioSource ReturnModuleAudioSource(){
    return null;
  }
  public string ReturnModuleCaptions(){
    return null;
  }
  public VideoClip ReturnModuleVideo(){
    return null;
  }
  public VideoPlayer ReturnModuleVideoPlayer(){
    return null;
  }
  public bool ShouldCheckReActivate(){
    return false;
  }
  public void ShowAll(bool isShowAllPressed){
  }

  public void StopMedia(){
  }

  public void TasksToStopWhenSceneUnloads(){
  }
  public Modules ReturnModuleType(){
    return Modules.NoneSelected;
  }
  public void StopSoundCoroutines(){
  }
  public void StartCelebration(){
  }
  public void SecondarySoundWantsMainTrackToPause(){
  }

  public void RegisterAnAction(int index, Action action){
  }
}
