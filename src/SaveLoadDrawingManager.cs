using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

/// <summary>
/// The save and load dialogs of the whiteboard drawings. Saving stores the page and writes the book
/// under the typed name; loading lists the saved books and brings the chosen one back.
/// </summary>
public class SaveLoadDrawingManager : MonoBehaviour
{
    public WhiteboardInteraction whiteboardInteraction;
    public GameObject saveDialog;
    public TMP_InputField fileNameInput;
    public GameObject loadDialog;
    public TMP_Text savedFilesText;
    public List<string> savedFiles = new List<string>();

    public void SaveRequest()
    {
        saveDialog.SetActive(true);
    }

    /// <summary>Saves under the typed name; with no name the dialog stays open, since an empty name is the folder of every saved book.</summary>
    public void SaveConfirmed()
    {
        if (string.IsNullOrWhiteSpace(fileNameInput.text)) return;
        saveDialog.SetActive(false);
        whiteboardInteraction.gameMaster.LoadingPageComplete = false;
        whiteboardInteraction.StartCoroutine(whiteboardInteraction.StorePageToXMLAndThenSave(true, fileNameInput.text));
    }

    public void LoadRequest()
    {
        savedFiles.Clear();
        string folder = Application.persistentDataPath + "/Saved Files/";
        if (Directory.Exists(folder))
        {
            foreach (string book in Directory.GetDirectories(folder))
            {
                savedFiles.Add(Path.GetFileName(book));
            }
        }
        savedFilesText.text = string.Join(System.Environment.NewLine, savedFiles);
        loadDialog.SetActive(true);
    }

    public void LoadConfirmed(int savedFileIndex)
    {
        loadDialog.SetActive(false);
        whiteboardInteraction.Load(savedFiles[savedFileIndex]);
    }
}
