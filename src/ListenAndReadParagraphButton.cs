/*
 * Toggles a paragraph button between its Blue and Orange sprites, starting from Blue, and asks
 * listenAndReadLogic to play this button's section on every press.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListenAndReadParagraphButton : MonoBehaviour {

  public float startingSecond;
  public float endingSecond;
  public ListenAndReadLogic listenAndReadLogic;
  public Sprite Blue;
  public Sprite Orange;
  public float PositionHeightInPercentage;
  bool isBlue=true;

  public void ParagraphButtonPressed(){
    isBlue = !isBlue;
    if (isBlue) GetComponent<Image>().sprite = Blue;
    else GetComponent<Image>().sprite = Orange;
    listenAndReadLogic.PlayASection(this);
  }

  /// <summary>
  /// Resets the flag and sprite together.
  /// </summary>
  public void SetButtonColorToBlue(){
    isBlue = true;
    GetComponent<Image>().sprite = Blue;
  }
}
