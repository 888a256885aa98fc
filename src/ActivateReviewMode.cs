using UnityEngine;

/// <summary>
/// The logic of a review list page: blank, but it turns review mode on, and reports ReviewIndex,
/// so the toolbar has no Up there.
/// </summary>
public class ActivateReviewMode : BlankLogic, IInteractiveModuleLogic
{
    void Start()
    {
        // Sets a static flag on load. It stays set for later scenes unless reset somewhere else.
        BookNavigation.isReviewMode = true;
    }

    public new Modules ReturnModuleType() { return Modules.ReviewIndex; }
}
