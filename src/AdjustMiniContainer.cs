/*
 * Fits this RectTransform to mini_container, which is moved back to position zero first. Awake
 * runs SizeChanged once, and other code can call it again when the content changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustMiniContainer : MonoBehaviour
{

    public RectTransform mini_container;

    public void Awake()
    {
        SizeChanged();

    }

    public void SizeChanged()
    {
        mini_container.anchoredPosition = Vector2.zero;

        // If the container is taller than the parent's height plus this rect's top offset minus
        // 45, fixed top and bottom offsets are used; otherwise the bottom offset is set so that,
        // with stretched anchors, this rect is exactly as tall as the container.
        if(mini_container.sizeDelta.y > (transform.parent.GetComponent<RectTransform>().rect.height + GetComponent<RectTransform>().offsetMax.y - 45))
        {
            GetComponent<RectTransform>().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, 49.50328f);
            GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, -170);
        }
        else
        {
            GetComponent<RectTransform>().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, (transform.parent.GetComponent<RectTransform>().rect.height) - mini_container.sizeDelta.y + GetComponent<RectTransform>().offsetMax.y);
        }
    }

}
