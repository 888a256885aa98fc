using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The question of the 3D board game: a question with two or three answers in a random order
/// (children 0 to 2 are the answer buttons). The answer given is 0 when it is the right one.
/// </summary>
public class QuestionController : MonoBehaviour
{
    public BoardGameManager boardGameManager;
    public TMP_Text questionText;
    /// <summary>A question a line: "question|right answer|wrong answer|wrong answer".</summary>
    public TextAsset questions;
    private int rightButton;

    public IEnumerator SetUpQuestion(int numberOfPossibleAnswers)
    {
        transform.parent.gameObject.SetActive(true);
        string[] lines = questions.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
        string[] parts = lines[Random.Range(0, lines.Length)].Split('|');
        questionText.text = parts[0];
        List<int> order = new List<int>();
        for (int i = 0; i < numberOfPossibleAnswers; i++) { order.Insert(Random.Range(0, order.Count + 1), i); }
        for (int i = 0; i < numberOfPossibleAnswers; i++)
        {
            transform.GetChild(i).GetComponentInChildren<TMP_Text>().text = parts[1 + order[i]];
            if (order[i] == 0) { rightButton = i; }
        }
        transform.parent.localScale = Vector3.zero;
        LeanTween.scale(transform.parent.gameObject, Vector3.one, 0.3f).setEaseOutBounce();
        yield return null;
    }

    /// <summary>An answer button.</summary>
    public void AnswerPressed(int button)
    {
        transform.parent.gameObject.SetActive(false);
        boardGameManager.givenAnswer = button == rightButton ? 0 : 1;
    }
}
