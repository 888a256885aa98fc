using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// The whiteboard's notepad of pages. Its behaviour comes with the whiteboard work.
/// </summary>
public class NotePadManager : MonoBehaviour
{
    public int pageIndex = 1;
    public List<Transform> ListOfItemContainers = new List<Transform>();
    public RawImage notePadRawImage;
    public List<Texture2D> notePadPages = new List<Texture2D>();
    public void StoreExistingPage() { }
    public void MoveAllChildrenToContainer(int page) { }
    public void DeleteTheFirstEntry() { }
    public void CreateNewItemsContainer(bool isLoading) { }
    public void UpdatePageCounterString() { }
    public void LoadPageTexture(int page) { }
    public void DesideTheMovementButtons() { }
    public void DecideToOpenTheDeleteButton() { }
    public void DissableAllAllItemContainersExceptTheFirst() { }
    public void InstantiateNotePad() { }
}
