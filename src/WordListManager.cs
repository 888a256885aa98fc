using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Word List pop-up panel. A lesson index page's word list is the text asset
/// "WordLists/&lt;lesson&gt;" in Resources, a word a line: "English|Greek|picture path"; each word's
/// sound is "WordLists/Sounds/&lt;English&gt;". The panel lists the words with their speaker and
/// picture buttons; one picture shows at a time, beside the button that asked for it.
/// </summary>
public class WordListManager : MonoBehaviour
{
    public TextAsset LoadedTextAsset;
    public RectTransform contentContainer;
    public GameObject wordPrefab;
    public Image picture;
    public AudioSource audioSource;
    /// <summary>The id of the word whose picture shows; -1 for none.</summary>
    public int lastPhotoUsed = -1;
    /// <summary>The id of the word whose sound played last; 0 for none.</summary>
    public int LastPlayedSound;
    public List<WordListData> words = new List<WordListData>();
    private readonly List<WordListComponent> components = new List<WordListComponent>();

    public void AttemptToLoadWordListTextAsset(PageManager pageManager)
    {
        LoadedTextAsset = Resources.Load<TextAsset>("WordLists/" + Path.GetFileNameWithoutExtension(pageManager.gameObject.scene.path));
    }

    public static List<WordListData> ReadWords(TextAsset wordList)
    {
        List<WordListData> read = new List<WordListData>();
        foreach (string line in wordList.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
        {
            string[] parts = line.Split('|');
            read.Add(new WordListData { EnglishText = parts[0], GreekText = parts[1], ImagePath = parts[2] });
        }
        return read;
    }

    public void InstantiateCanvas()
    {
        foreach (WordListComponent old in components)
        {
            Destroy(old.gameObject);
        }
        components.Clear();
        HideImage();
        words = LoadedTextAsset ? ReadWords(LoadedTextAsset) : new List<WordListData>();
        for (int i = 0; i < words.Count; i++)
        {
            WordListComponent word = Instantiate(wordPrefab, contentContainer).GetComponent<WordListComponent>();
            word.wordListManager = this;
            word.id = i + 1;
            word.EnglishText.text = words[i].EnglishText;
            word.GreekText.text = words[i].GreekText;
            word.HideGreekText();
            components.Add(word);
        }
    }

    public void PlaySound(int id)
    {
        audioSource.Stop();
        audioSource.clip = Resources.Load<AudioClip>("WordLists/Sounds/" + words[id - 1].EnglishText);
        audioSource.Play();
        LastPlayedSound = id;
    }

    /// <summary>Shows the word's picture beside its button; asked again, hides it.</summary>
    public void ShowPicture(int id, Transform pictureButton)
    {
        if (lastPhotoUsed == id)
        {
            HideImage();
            return;
        }
        HideImage();
        picture.sprite = Resources.Load<Sprite>(words[id - 1].ImagePath);
        picture.transform.position = pictureButton.position;
        picture.gameObject.SetActive(true);
        components[id - 1].PictureGlow.enabled = true;
        lastPhotoUsed = id;
    }

    public void HideImage()
    {
        if (lastPhotoUsed > 0 && lastPhotoUsed <= components.Count)
        {
            components[lastPhotoUsed - 1].PictureGlow.enabled = false;
        }
        picture.gameObject.SetActive(false);
        lastPhotoUsed = -1;
    }
}
