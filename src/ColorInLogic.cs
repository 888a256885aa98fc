/*
 * Runs a colouring task: picking a colour makes it the brush colour, and colouring an object
 * records that colour by the object's index, to be compared with reference colours on check. Awake
 * caches the reference colours and gives each coloured object its index, so it must run before any
 * object reports a colour. Check either defers to a SpecialColorCheck component or compares the
 * lists itself, playing a right or wrong sound and celebrating once through haveWeCelebrated.
 * ShowAll paints the reference colours over the objects and ReInstatePlayerSelections restores the
 * recorded ones; each also fires its subscription action.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Video;
using System;
using UnityEngine.UI;

public class ColorInLogic : MonoBehaviour, IInteractiveModuleLogic {
  [HideInInspector]public GameMaster gameMaster;
  public List<Image> coloringObjects = new List<Image>();
  public List<Image> correctColorImages = new List<Image>();
  List<Color> correctColors = new List<Color>();
  List<Color> selectedColors = new List<Color>();
  public Color selectedColor = Color.red;
  public Action ShowAllSubscription;
  public Action HideAllSubscription;
  public bool CheckColor;
  [HideInInspector]public SpecialColorCheck specialColorCheck;
  public bool CheckColorIgnoreNonWhite;

  public bool startTaskWithPaintBrush;
  public List<Image> ImagesToDissableWhileColouring = new List<Image>();
  public List<Image> SoloChecks = new List<Image>();
  public InTaskCursorController inTaskCursorController;

  AudioSource audioSource;
  public AudioClip Correct;
  public AudioClip Wrong;
  [HideInInspector]public bool atLeastOneObjectCollored;

  public bool haveWeCelebrated;

  public void Awake(){
    specialColorCheck = GetComponent<SpecialColorCheck>();
    FindObjectOfType<CursorControllerUI>().GetComponent<CursorControllerUI>().RequestingColorInLogic(this);
    if (startTaskWithPaintBrush){
      CursorControllerStatic.CursorToPaintBrush();
    }


    // The lists are filled only when some check is enabled, and correctColorImages is read by the
    // same index as coloringObjects, so it needs at least as many entries. Every selection starts
    // as white, which CheckColorIgnoreNonWhite treats as uncoloured.
    if (CheckColor || specialColorCheck!=null){
      for (int i =0; i < coloringObjects.Count;i++){
        selectedColors.Add(Color.white);
        correctColors.Add(correctColorImages[i].color);
        coloringObjects[i].GetComponent<ColoredObjectUI>().SetID(i);
      }
      audioSource=GetComponent<AudioSource>();
    }
  }

  public void Start(){
    BookNavigation.goStraightToTent = true;
  }
  public void PassGameMaster(GameMaster theGameMaster){
    gameMaster = theGameMaster;
  }
  public bool Check(bool isCheckPressed,bool playSound){
    Debug.Log("isCheckPressed="+isCheckPressed+ "playSound="+playSound+ "isCheckPressed="+isCheckPressed);
    bool gameObjectsAreTheSame = true;
    // A SpecialColorCheck component replaces the per-colour comparison entirely; all right
    // celebrates as the per-colour check does.
    if (specialColorCheck){
      if (isCheckPressed){
        gameObjectsAreTheSame = specialColorCheck.MassCheck(isCheckPressed,playSound);
        Debug.Log(gameObjectsAreTheSame);
        if (gameObjectsAreTheSame && playSound){
          Celebrate();
        }
      }
      else{
        specialColorCheck.MassCheckUncheck();
      }
      return gameObjectsAreTheSame;
    }
    else{
      if (isCheckPressed){
        // With CheckColorIgnoreNonWhite a mismatch fails only if either side is white: correct red
        // painted blue passes, correct red left white fails, and correct white painted blue fails.
        // Without the flag any mismatch fails.
        for (int i =0; i<correctColors.Count;i++){
          if (correctColors[i] != selectedColors[i]){
            if (CheckColorIgnoreNonWhite) {

              if (correctColors[i] == Color.white) {
                gameObjectsAreTheSame = false;
                break;
              }
              else if (selectedColors[i] == Color.white) {
                gameObjectsAreTheSame = false;
                break;
              }
              continue;


            }
            else {
              gameObjectsAreTheSame = false;
              break;
            }
          }
        }
        // Both outcomes return true, so correctness shows only through the sound and the
        // celebration; a check without sound also returns true.
        if (playSound){
          if (!gameObjectsAreTheSame) {
            PlaySound(false);
            return true;
          }
          else {
            PlaySound(true);
            Celebrate();
            return true;
          }
        }
      }
    }


    return true;
  }
  public bool hasShowAll() {
    if (CheckColor) {
      return true;
    }
    return false;
  }
  /// <summary>
  /// Copies back the colours recorded by RequestingSelectedColor(int) and makes the objects
  /// clickable again.
  /// </summary>
  public void ReInstatePlayerSelections(){
    for (int i=0; i<coloringObjects.Count;i++){
      coloringObjects[i].color = selectedColors[i];
      coloringObjects[i].raycastTarget = true;
    }
    if (specialColorCheck) {
      specialColorCheck.ReInstatePlayerSelections();
    }
    if (HideAllSubscription != null) {
      HideAllSubscription();
    }
  }

  public bool ShouldCheckReActivate(){
    if (atLeastOneObjectCollored){
      return true;
    }
    return false;
  }
  /// <summary>
  /// Only the displayed colours change; selectedColors is left intact so ReInstatePlayerSelections
  /// can restore the player's work.
  /// </summary>
  public void ShowAll(bool isShowAllPressed){
    for (int i=0; i<coloringObjects.Count;i++){
      coloringObjects[i].color = correctColors[i];
    }
    if (specialColorCheck) {
      specialColorCheck.DisableChecks();
    }
    if (ShowAllSubscription != null) {
      ShowAllSubscription();
    }
  }
  public void TasksToStopWhenSceneUnloads(){
  }
  public Modules ReturnModuleType(){
    return Modules.Coloring;
  }

  public void ColorObjectPressed(Color color){
    if (!CursorControllerStatic.isCursorBrush){
      CursorControllerStatic.CursorToPaintBrush();
      if (inTaskCursorController != null) {
        inTaskCursorController.SetButtonsToShowBrushSelected();
      }
    }
    selectedColor = color;
    DisableTaskImages();
    CursorControllerStatic.ChangeBrushTipColor(selectedColor);
    CursorControllerStatic.ShowSquishedBrush();
  }
  public void BrushReleased(){
    CursorControllerStatic.ShowNormalBrush();
  }
  public Color RequestingSelectedColor(){
    return selectedColor;
  }
  /// <summary>
  /// Called with the index set in Awake; the first call turns on the check button and sets the flag
  /// that ShouldCheckReActivate reports.
  /// </summary>
  public Color RequestingSelectedColor(int _id){
    if (!atLeastOneObjectCollored){
      gameMaster.checkButton.GetComponent<MyUIToggle>().TurnOnButton();
      atLeastOneObjectCollored = true;
    }
    selectedColors[_id] = selectedColor;
    return selectedColor;
  }

  /// <summary>
  /// Has no effect when a SpecialColorCheck component is present; otherwise makes the listed images
  /// ignore clicks while a colour is being applied.
  /// </summary>
  public void DisableTaskImages(){
    if (!specialColorCheck){
      for (int i =0; i<ImagesToDissableWhileColouring.Count;i++){
        ImagesToDissableWhileColouring[i].raycastTarget = false; 
      }
      for (int i =0; i<SoloChecks.Count;i++){
        SoloChecks[i].raycastTarget = false; 
      }
    }
  }
  public void EnableTaskImages(){
    // Images become clickable again only while the show-all toggle is off, and solo checks whose
    // sprite is named check grey stay unclickable.
    if (gameMaster && ! gameMaster.showAllButton.GetComponent<MyUIToggle>().isToggleOn()){
      for (int i =0; i<ImagesToDissableWhileColouring.Count;i++){
        ImagesToDissableWhileColouring[i].raycastTarget = true; 
      }
      for (int i =0; i<SoloChecks.Count;i++){
        if (SoloChecks[i].sprite.name != "check grey"){          
          SoloChecks[i].raycastTarget = true; 
        }
      }
    }
  }

  /// <summary>
  /// audioSource is fetched in Awake only when checking is enabled.
  /// </summary>
  public void PlaySound(bool playCorrectSound){
    if (playCorrectSound){
      audioSource.PlayOneShot(Correct);
    }
    else {
      audioSource.PlayOneShot(Wrong);
    }
  }

  public void Celebrate(){
    // This class never clears haveWeCelebrated, so the celebration starts only on the first
    // successful check.
    if (haveWeCelebrated){
      return;
    }
    haveWeCelebrated = true;
    StartCelebration();
  }
  public void StartCelebration(){
    TaskCelebrationManager taskCelebrationManager = GetComponent<TaskCelebrationManager>();
    if (taskCelebrationManager!= null){
        taskCelebrationManager.StartCelebration();
    }
  }
  public void SecondarySoundWantsMainTrackToPause(){
  }
  public void RegisterAnAction(int index, Action action){
  }
}
