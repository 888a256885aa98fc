using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Word Search pop-up panel: the words of every word list by their first letter. A letter
/// lists its words; hovering a word underlines it, clicking it selects it and shows its Greek
/// word, and the speaker plays the selected word.
/// </summary>
public class WordSearchManager : MonoBehaviour
{
    /// <summary>When set, the next list shows at once, without its rows growing in.</summary>
    public bool itemsHidden;
    public MyTabButton TheTabthatWeResetTo;
    public GameObject ExitButton;
    public Sprite OrangeFrame;
    public Sprite OrangeFrameWithExit;
    public RectTransform listContainer;
    public GameObject wordPrefab;
    public TMP_Text translationText;
    public Scrollbar listScrollbar;
    public Color selectedColour = new Color(1f, 0.5f, 0f);
    public List<WordListData> words = new List<WordListData>();
    private TMP_Text selectedWord;

    /// <summary>Gathers the words of every word list, in alphabetical order, and lists the first letter's.</summary>
    public void InstantiateCanvas()
    {
        words = Resources.LoadAll<TextAsset>("WordLists").SelectMany(WordListManager.ReadWords)
            .OrderBy(w => w.EnglishText, System.StringComparer.OrdinalIgnoreCase).ToList();
        LoadTheAlphabetList(0);
    }

    /// <summary>Lists the words that begin with the letter at that index of the alphabet.</summary>
    public void LoadTheAlphabetList(int letterIndex)
    {
        for (int i = listContainer.childCount - 1; i >= 0; i--)
        {
            GameObject row = listContainer.GetChild(i).gameObject;
            row.transform.SetParent(null);
            Destroy(row);
        }
        Select(null);
        char letter = (char)('a' + letterIndex);
        foreach (WordListData word in words.Where(w => char.ToLowerInvariant(w.EnglishText[0]) == letter))
        {
            WordSearchComponent row = Instantiate(wordPrefab, listContainer).GetComponent<WordSearchComponent>();
            row.manager = this;
            row.myTextBlock.text = word.EnglishText;
            if (!itemsHidden)
            {
                row.transform.localScale = Vector3.zero;
                LeanTween.scale(row.gameObject, Vector3.one, 0.2f).setEaseOutSine();
            }
        }
        itemsHidden = false;
        listScrollbar.value = 1;
    }

    public void WordClicked(TMP_Text word)
    {
        Select(word);
    }

    public void CursorEnteredWordList(TMP_Text word)
    {
        word.fontStyle |= FontStyles.Underline;
    }

    public void CursorExitedWordList(TMP_Text word)
    {
        word.fontStyle &= ~FontStyles.Underline;
    }

    private void Select(TMP_Text word)
    {
        if (selectedWord) { selectedWord.color = Color.black; }
        selectedWord = word;
        translationText.text = word ? words.First(w => w.EnglishText == word.text).GreekText : "";
        if (word) { word.color = selectedColour; }
    }

    /// <summary>The Resources path of the selected word's sound, or null when none is selected.</summary>
    public string ReturnAudioPath()
    {
        return selectedWord ? "WordLists/Sounds/" + selectedWord.text : null;
    }

    /// <summary>Back to the first letter's list, with nothing selected.</summary>
    public void ResetTheSearchTab()
    {
        LoadTheAlphabetList(0);
    }
}
