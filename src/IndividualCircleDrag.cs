/*
 * Stores a single integer, AnswerTextLength, on a GameObject for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndividualCircleDrag : MonoBehaviour
{
    public int AnswerTextLength;
    
}
