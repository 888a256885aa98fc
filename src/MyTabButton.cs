/*
 * Makes one tab of a group the selected one. Pressing an unselected tab gives it the orange sprite
 * and shows its first child. Every tab listed in TheOtherTabs is marked unselected, given the grey
 * sprite, and has its first child hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyTabButton : MonoBehaviour, IPointerDownHandler
{

    public Sprite OrangeTab;
    public Sprite greyTab;
    public Image myTabImage;
    public bool isSelected = false;
    /// <summary>
    /// Every entry is dereferenced in TabPressed, so every slot must be filled.
    /// </summary>
    public MyTabButton[] TheOtherTabs = new MyTabButton[2];


    public void TabPressed()
    {
        
        // Pressing the tab that is already selected changes nothing.
        if (!isSelected)
        {
            isSelected = true;
            myTabImage.sprite = OrangeTab;
            transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < TheOtherTabs.Length; i++)
            {
                TheOtherTabs[i].isSelected = false;
                TheOtherTabs[i].myTabImage.sprite = greyTab;
                TheOtherTabs[i].transform.GetChild(0).gameObject.SetActive(false);           
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        TabPressed();
    }
}
