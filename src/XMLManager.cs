using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using TMPro;
using UnityEngine;

/// <summary>
/// This is the main class for the book saving system. It has references for serializer to save the drawings as xml.
/// </summary>
public class XMLManager : MonoBehaviour
{
    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static XMLManager ins;

    /// <summary>
    /// This is the book data class instance that will be used for serializing.
    /// </summary>
    public BookData bookData;

    private void Awake() {
        ins = this;
    }

    /// <summary>
    /// This function saves the book with the given name.
    /// First initializes the serializer, then deletes the save folder with fileName 
    /// if one already exists because we need to overwrite it.
    /// Then it removes the other saved xml files from the temporary folder,
    /// because Copy() function will copy everything in the temporary folder
    /// to the save folder (that we will create inside the function). So, this is to be sure
    /// that we copy only what is needed to copy. Then it creates the filestream and serializes the book data into
    /// and xml file.
    /// </summary>
    /// <param name="fileName">The name of the book</param>
    public void SaveBookDrawings(String fileName) {
        // A new serializer is built on each save.
        XmlSerializer serializer = new XmlSerializer(typeof(BookData));

        // The whole book folder is removed first so images from an earlier save of this book
        // cannot survive.
        if (Directory.Exists(Application.persistentDataPath + "/Saved Files/" + fileName + "/")) {
            Directory.Delete(Application.persistentDataPath + "/Saved Files/" + fileName + "/", true);
        }

        // Only XML files are removed from the temp folder; PNGs written by SaveTEMPImage stay and
        // are copied below.
        string[] files = Directory.GetFiles(Application.persistentDataPath + "/TempSave", "*.xml");

        for (int i = 0; i < files.Length; i++) {
            // A temp XML whose name matches the book is kept and is copied along with the images.
            if (Path.GetFileNameWithoutExtension(files[i]) != fileName) {
                File.Delete(files[i]);
            }
        }

        // The copy must come after the delete above, since it recreates the book folder.
        MyGameUtilities.Copy(Application.persistentDataPath + "/TempSave/", Application.persistentDataPath + "/Saved Files/" + fileName + "/");

        // FileMode.Create truncates any XML the copy placed under the same name, so the fresh data
        // replaces it.
        FileStream file = new FileStream(Application.persistentDataPath + "/Saved Files/" + fileName + "/" + fileName + ".xml", FileMode.Create);
        serializer.Serialize(file, bookData);
        // If Serialize throws, the stream is not closed.
        file.Close();
    }

    /// <summary>
    /// This method simply checks if there is a temporarily saved image with the given name in the temporary folder.
    /// If there is one, the file will be deleted.
    /// </summary>
    /// <param name="imageName">The name of the image to be checked</param>
    public void AttemptToDeleteImage(string imageName) {
        // The name includes its extension, matching what SaveTEMPImage writes.
        if (File.Exists(Application.persistentDataPath + "/TempSave/" + imageName)) {
            File.Delete(Application.persistentDataPath + "/TempSave/" + imageName);
        }
    }

    /// <summary>
    /// This method takes the texture passed, checks if there is a save folder
    /// with the given name, if there is not then it will be created.
    /// Then the method fills that folder with the given texture changed to bytes.
    /// </summary>
    /// <param name="tex">The texture that will be saved</param>
    /// <param name="fileName">The name of the book, basically the name of the save folder to be saved into.</param>
    /// <param name="imageName">The name of the image to be saved</param>
    public void SaveImage(Texture2D tex, String fileName, String imageName)
    {
        if (!Directory.Exists(Application.persistentDataPath + "/Saved Files/" + fileName + "/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Saved Files/" + fileName + "/");
        }

        // EncodeToPNG requires a readable texture.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath + "/Saved Files/" + fileName + "/", imageName), tex.EncodeToPNG());
    }

    /// <summary>
    /// This method takes the texture passed, makes sure that there
    /// is a temporary folder, if there is not then it will be created.
    /// Then the method fills that folder with the given texture.
    /// </summary>
    /// <param name="tex">The texture that will be saved</param>
    /// <param name="imageName">The name of the image that will be saved</param>
    public void SaveTEMPImage(Texture2D tex, String imageName)
    {
        if (!Directory.Exists(Application.persistentDataPath + "/TempSave/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/TempSave/");
        }

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath + "/TempSave/", imageName), tex.EncodeToPNG());
    }

    /// <summary>
    /// This method is called to load the book with the given name.
    /// Simply it deserializes the file to the bookdata.
    /// </summary>
    /// <param name="loadedFileName"> The name of the book</param>
    public void LoadBookDrawings(String loadedFileName) {
        XmlSerializer serializer = new XmlSerializer(typeof(BookData));

        // FileMode.Open throws if the book or its XML does not exist. The file is closed even when
        // the XML cannot be read.
        using FileStream file = new FileStream(Application.persistentDataPath + "/Saved Files/" + loadedFileName + "/" + loadedFileName + ".xml", FileMode.Open);
        // DTD processing is refused and no external resolver is used, so the loaded file cannot
        // pull in outside entities.
        XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        // The result replaces bookData entirely rather than merging into it.
        bookData = (BookData)serializer.Deserialize(reader);
        file.Close();

    }
}

/// <summary>
/// This class holds all the drawings that will be serialized. It has a list of page drawings and a list of pagebuildids.
/// PageBuildIDs are used for determining what kind of page is this and how it is supposed to be build.
/// </summary>
[Serializable]
public class BookData {
    /// <summary>
    /// This is the list that holds every page's drawings.
    /// </summary>
    public List<PageDrawing> listOfPageDrawing = new List<PageDrawing>();

    /// <summary>
    /// This is a list of ids to check what type each page is.
    /// </summary>
    public List<int> listOfPageBuildID = new List<int>();
}

/// <summary>
/// This class is the class that holds a page's drawings. Basically it has references to different type of drawing field types
/// so that we don't get confused. This class is just for holding the drawing fields all together.
/// </summary>
[Serializable]
public class PageDrawing {
    /// <summary>
    /// XmlSerializer writes only public members, so this private field is never saved or loaded.
    /// </summary>
    private int pageBuildID;

    public ScrollableDrawing scrollableDrawing;
    public StaticDrawing staticDrawing;
    public NotePadDrawing notePadDrawing;
}

/// <summary>
/// This class holds the drawings in a scrollable paper page. Basically it has lists for the web links, text panels, and hide panels that were placed on that page.
/// It also has a boolean to determine if there is a drawing placed.
/// </summary>
[Serializable]
public class ScrollableDrawing {
    public List<TextPanel> listOfTextPanels = new List<TextPanel>();
    public List<HidePanel> listOfHidePanels = new List<HidePanel>();
    public List<WebLink> listOfWebLinks = new List<WebLink>();
    /// <summary>
    /// Only a flag is stored; the drawing itself is the PNG saved beside the XML.
    /// </summary>
    public bool hasTexture;
    /// <summary>
    /// Null when no peek panel exists; XmlSerializer then omits the element.
    /// </summary>
    public PeekPanel peekPanel;

}

/// <summary>
/// This class holds the drawings in a static paper page. Basically it has lists for the web links, text panels, and hide panels that were placed on that page.
/// It also has a boolean to determine if there is a drawing placed.
/// </summary>
[Serializable]
public class StaticDrawing {
    public List<WebLink> listOfWebLinks = new List<WebLink>();
    public List<TextPanel> listOfTextPanels = new List<TextPanel>();
    public List<HidePanel> listOfHidePanels = new List<HidePanel>();
    public bool hasTexture;
}

/// <summary>
/// This class holds the drawings in a notepad paper page. Basically it has a list excatly same with NotePadDrawer's list.
/// </summary>
[Serializable]
public class NotePadDrawing {
    /// <summary>
    /// Each entry is one notepad sheet, in order.
    /// </summary>
    public List<NotePadPage> listOfNotePadPages = new List<NotePadPage>();
}

/// <summary>
/// This class holds the drawings in a notepad page. Basically it has lists for the web links, text panels, and hide panels that were placed on that page.
/// It also has a boolean to determine if there is a drawing placed.
/// </summary>
[Serializable]
public class NotePadPage {
    public List<TextPanel> listOfTextPanels = new List<TextPanel>();
    public List<HidePanel> listOfHidePanels = new List<HidePanel>();
    public List<WebLink> listOfWebLinks = new List<WebLink>();
    public bool hasTexture;
    public PeekPanel peekPanel;
}

/// <summary>
/// This is the class that contains the web link's position and the site that it will open.
/// </summary>
[Serializable]
public class WebLink {
    /// <summary>
    /// This is the position of the web link gameobject.
    /// </summary>
    public Vector2 anchoredPosition;

    /// <summary>
    /// This is the site that it will open.
    /// </summary>
    public String webAddress;
}

/// <summary>
/// This is the class that contains the hide panel's position and size.
/// </summary>
[Serializable]
public class HidePanel {
    /// <summary>
    /// Position of the hide panel.
    /// </summary>
    public Vector2 anchoredPosition;

    /// <summary>
    /// Size of the hide panel.
    /// </summary>
    public Vector2 sizeDelta;
}

/// <summary>
/// This is the class that contains the peek panel's position and size.
/// </summary>
[Serializable]
public class PeekPanel
{
    /// <summary>
    /// Position of the peek panel.
    /// </summary>
    public Vector2 anchoredPosition;

    /// <summary>
    /// Size of the peek panel.
    /// </summary>
    public Vector2 sizeDelta;
}

/// <summary>
/// This is the class that contains the text panel's variables to recreate it.
/// It contains its position, size, color, font size, font syle, string text, and the type of font.
/// </summary>
[Serializable]
public class TextPanel {
    /// <summary>
    /// Position of the panel.
    /// </summary>
    public Vector2 anchoredPosition;
    /// <summary>
    /// Size of the panel.
    /// </summary>
    public Vector2 sizeDelta;
    /// <summary>
    /// Color of the text.
    /// </summary>
    public Color FontColor;
    /// <summary>
    /// Color of the background.
    /// </summary>
    public Color BackGroundColor;
    /// <summary>
    /// Size of the font.
    /// </summary>
    public int fontsize;
    /// <summary>
    /// Style of the font (bold, italic etc.)
    /// </summary>
    public FontStyles fontStyle;
    /// <summary>
    /// String stored in the text.
    /// </summary>
    public String text;
    /// <summary>
    /// Number used to determine which font was used to find it later.
    /// </summary>
    public int fontUsed;
}
