using UnityEngine;

/// <summary>
/// The covers of a peek panel: child 0 holds four covers, fitted around the panel so that they
/// hide all of its drawing area except the panel's own rectangle.
/// </summary>
public class PeekCoverScreen : MonoBehaviour
{
    public void CoverNonPeekArea()
    {
        RectTransform panel = (RectTransform)transform;
        Rect area = ((RectTransform)panel.parent).rect;
        Rect own = panel.rect;
        Vector2 origin = (Vector2)panel.localPosition;
        // In the panel's own space: the area's edges, and the panel's edges.
        float left = area.xMin - origin.x, right = area.xMax - origin.x, bottom = area.yMin - origin.y, top = area.yMax - origin.y;
        Transform covers = transform.GetChild(0);
        Place(panel, covers.GetChild(0), left, bottom, own.xMin, top);
        Place(panel, covers.GetChild(1), own.xMax, bottom, right, top);
        Place(panel, covers.GetChild(2), own.xMin, own.yMax, own.xMax, top);
        Place(panel, covers.GetChild(3), own.xMin, bottom, own.xMax, own.yMin);
    }

    /// <summary>Fits a cover to a rectangle given in the panel's space, wherever the covers' holder sits.</summary>
    private static void Place(RectTransform panel, Transform cover, float xMin, float yMin, float xMax, float yMax)
    {
        RectTransform rect = (RectTransform)cover;
        rect.sizeDelta = new Vector2(Mathf.Max(0, xMax - xMin), Mathf.Max(0, yMax - yMin));
        rect.position = panel.TransformPoint(new Vector3(xMin + rect.pivot.x * rect.sizeDelta.x, yMin + rect.pivot.y * rect.sizeDelta.y, 0));
    }
}
