using UnityEngine;

public class ActivateReviewMode : MonoBehaviour
{
    void Start()
    {
        // Sets a static flag on load. It stays set for later scenes unless reset somewhere else.
        BookNavigation.isReviewMode = true;
    }

}
