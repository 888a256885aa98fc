using System.Collections.Generic;
using FreeDraw;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The whiteboard's notepad of pages. The open page is drawn on the notepad texture and its items
/// sit on the notepad image; every page keeps its pixels in notePadPages and its items in its own
/// container, and pageIndex (from 1) is the open page.
/// </summary>
public class NotePadManager : MonoBehaviour
{
    public int pageIndex = 1;
    public List<Transform> ListOfItemContainers = new List<Transform>();
    public RawImage notePadRawImage;
    public List<Texture2D> notePadPages = new List<Texture2D>();
    public Drawable2 drawable;
    public WhiteboardInteraction whiteboardInteraction;
    /// <summary>Where the pages' item containers are kept, over the notepad image.</summary>
    public RectTransform containersParent;
    public TMP_Text pageCounterText;
    public GameObject previousPageButton, nextPageButton, deletePageButton;

    /// <summary>A notepad of one blank page, once the notepad texture has its size.</summary>
    public void InstantiateNotePad()
    {
        foreach (Transform container in ListOfItemContainers)
        {
            Destroy(container.gameObject);
        }
        ListOfItemContainers.Clear();
        notePadPages.Clear();
        drawable.notepadBlocks.Clear();
        CreateNewItemsContainer(false);
        pageIndex = 1;
        LoadPageTexture(0);
        UpdatePageCounterString();
        DesideTheMovementButtons();
        DecideToOpenTheDeleteButton();
    }

    /// <summary>Adds a page's item container and undo history; a new page (not one being loaded) also gets a blank texture.</summary>
    public void CreateNewItemsContainer(bool isLoading)
    {
        RectTransform container = new GameObject("Page items", typeof(RectTransform)).GetComponent<RectTransform>();
        container.SetParent(containersParent, false);
        ListOfItemContainers.Add(container);
        Texture2D texture = drawable.notePadTexture;
        if (!isLoading)
        {
            notePadPages.Add(new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false));
        }
        NotepadBlock block = new NotepadBlock();
        block.steps.Add(new Color32[texture.width * texture.height]);
        drawable.notepadBlocks.Add(block);
    }

    /// <summary>Removes the first page: the blank one a notepad starts with, before saved pages are loaded.</summary>
    public void DeleteTheFirstEntry()
    {
        RemovePage(0);
    }

    private void RemovePage(int page)
    {
        Destroy(ListOfItemContainers[page].gameObject);
        ListOfItemContainers.RemoveAt(page);
        notePadPages.RemoveAt(page);
        drawable.notepadBlocks.RemoveAt(page);
    }

    public void StoreExistingPage()
    {
        notePadPages[pageIndex - 1].SetPixels32(drawable.notePadTexture.GetPixels32());
        notePadPages[pageIndex - 1].Apply();
    }

    /// <summary>Moves the items on the notepad image into the container of that page (counted from 1).</summary>
    public void MoveAllChildrenToContainer(int page)
    {
        for (int i = notePadRawImage.transform.childCount - 1; i >= 0; i--)
        {
            notePadRawImage.transform.GetChild(i).SetParent(ListOfItemContainers[page - 1], false);
        }
    }

    /// <summary>Shows the pixels of that page (counted from 0) on the notepad.</summary>
    public void LoadPageTexture(int page)
    {
        drawable.notePadTexture.SetPixels32(notePadPages[page].GetPixels32());
        drawable.notePadTexture.Apply();
    }

    public void UpdatePageCounterString()
    {
        pageCounterText.text = pageIndex + "/" + ListOfItemContainers.Count;
    }

    public void DesideTheMovementButtons()
    {
        previousPageButton.SetActive(pageIndex > 1);
        nextPageButton.SetActive(pageIndex < ListOfItemContainers.Count);
    }

    public void DecideToOpenTheDeleteButton()
    {
        deletePageButton.SetActive(ListOfItemContainers.Count > 1);
    }

    public void DissableAllAllItemContainersExceptTheFirst()
    {
        for (int i = 0; i < ListOfItemContainers.Count; i++)
        {
            ListOfItemContainers[i].gameObject.SetActive(i == 0);
        }
    }

    public void NextPage() { TurnTo(pageIndex + 1); }
    public void PreviousPage() { TurnTo(pageIndex - 1); }

    public void AddPage()
    {
        StoreExistingPage();
        MoveAllChildrenToContainer(pageIndex);
        CreateNewItemsContainer(false);
        TurnTo(ListOfItemContainers.Count);
    }

    /// <summary>Deletes the open page and opens the one that takes its place.</summary>
    public void DeletePage()
    {
        if (ListOfItemContainers.Count < 2) { return; }
        MoveAllChildrenToContainer(pageIndex);
        RemovePage(pageIndex - 1);
        pageIndex = Mathf.Min(pageIndex, ListOfItemContainers.Count);
        Show(pageIndex);
    }

    private void TurnTo(int page)
    {
        if (page < 1 || page > ListOfItemContainers.Count) { return; }
        StoreExistingPage();
        MoveAllChildrenToContainer(pageIndex);
        ListOfItemContainers[pageIndex - 1].gameObject.SetActive(false);
        Show(page);
    }

    private void Show(int page)
    {
        pageIndex = page;
        ListOfItemContainers[page - 1].gameObject.SetActive(true);
        LoadPageTexture(page - 1);
        UpdatePageCounterString();
        DesideTheMovementButtons();
        DecideToOpenTheDeleteButton();
        whiteboardInteraction.DecideTheFateOfDoUndoButtons(page - 1);
    }
}
