using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Show More pop-up panel: the page's Show More pictures, one under the other.
/// </summary>
public class ShowMoreManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public RectTransform contentContainer;
    public GameObject picturePrefab;

    public void InstantiateCanvas()
    {
        ShowPictures(gameMaster.moduleLinks.ReturnShowMore_Image(), contentContainer, picturePrefab);
    }

    /// <summary>Replaces the container's pictures with one copy of the prefab per sprite, each at its own size.</summary>
    public static void ShowPictures(List<Sprite> pictures, RectTransform container, GameObject prefab)
    {
        for (int i = container.childCount - 1; i >= 0; i--)
        {
            Destroy(container.GetChild(i).gameObject);
        }
        foreach (Sprite picture in pictures)
        {
            Image image = Instantiate(prefab, container).GetComponent<Image>();
            image.sprite = picture;
            image.SetNativeSize();
        }
    }
}
