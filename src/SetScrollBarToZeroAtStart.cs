/*
 * Resets the assigned scrollbar to zero when this object wakes.
 */
using UnityEngine;

using UnityEngine.UI;

public class SetScrollBarToZeroAtStart : MonoBehaviour
{
    public Scrollbar scrollbar;

    void Awake()
    {
        scrollbar.value = 0;
    }
}
