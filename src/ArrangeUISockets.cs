/*
 * Places children 0, 1, 4 and 5 at 12.5, 27.1, 72.9 and 87.5 percent of this rect's width, on
 * Start and again whenever its size changes. Children 2 and 3 are not moved.
 */
using UnityEngine;

public class ArrangeUISockets : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        RelocateUIButtons();
    }


    void RelocateUIButtons ()
    {
        // This holds the full width. For a width of 800, the x positions become 100, 216.8, 583.2
        // and 700.
        float Screenthird = GetComponent<RectTransform>().rect.width;
        transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector3(Screenthird * 0.125f,0,0);
        transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector3(Screenthird * 0.271f, 0, 0);
         transform.GetChild(4).GetComponent<RectTransform>().anchoredPosition = new Vector3(Screenthird*0.729f, 0, 0);
         transform.GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector3(Screenthird * 0.875f, 0, 0);
    }

    protected void OnRectTransformDimensionsChange()
    {
        RelocateUIButtons();
    }

}//end of class
