/*
 * Clears BookNavigation's static review-mode flag when this object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeactivateReviewMode : MonoBehaviour
{
    private void Start()
    {
        BookNavigation.isReviewMode = false;
    }
}
