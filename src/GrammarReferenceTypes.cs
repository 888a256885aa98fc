/*
 * An empty component, plus ThreeInputButton, serializable data holding two titles and a starting
 * page.
 */
using UnityEngine;

public class GrammarReferenceTypes : MonoBehaviour
{
    
}

[System.Serializable]
public class ThreeInputButton
{
   public string FirstTitle;
   public string SecondTitle;
   public int Startingpage;
}
