using UnityEngine;
using TMPro;

/// <summary>
/// Follows the mouse and shows the cursor's screen position and its local position inside the zoom area.
/// </summary>
public class cursorinfo : MonoBehaviour {
    /// <summary>
    /// The area whose local coordinates are shown.
    /// </summary>
    public GameObject ZoomArea;

    private void Update() {
        transform.position = Input.mousePosition;
        Vector2 localPoint;
        // A null camera is correct for a Screen Space Overlay canvas; for other canvas modes the
        // local point would be off.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ZoomArea.GetComponent<RectTransform>(), Input.mousePosition, null, out localPoint);
        // The text component is looked up every frame.
        GetComponent<TMP_Text>().text = Input.mousePosition.ToString() + "\n" + localPoint.ToString() + "\n\n";
    }
}
