using UnityEngine;

/// <summary>
/// A main-menu object under the pointer (through its collider): the menu hears which item was
/// pressed, entered or left, and the object's own actions and icon answer too, unless the menu's
/// controls are locked. An icon with no item has no menu manager.
/// </summary>
public class MainMenuItem : MonoBehaviour
{
    public SelectableItems item;
    public MainMenuManager mainMenuManager;

    private void OnMouseDown()
    {
        bool locked = mainMenuManager && mainMenuManager.lockAllControls;
        if (mainMenuManager) { mainMenuManager.MouseDownOnItem(item); }
        if (locked) { return; }
        foreach (IObjectSpecificActions actions in GetComponents<IObjectSpecificActions>()) { StartCoroutine(actions.ActionsToPerformOnMouseDown()); }
        foreach (IActionIcons icon in GetComponents<IActionIcons>()) { icon.Pressed(); }
    }

    private void OnMouseEnter()
    {
        if (mainMenuManager && mainMenuManager.lockAllControls) { return; }
        if (mainMenuManager) { mainMenuManager.MouseOverItem(item); }
        foreach (IObjectSpecificActions actions in GetComponents<IObjectSpecificActions>()) { StartCoroutine(actions.ActionsToPerformOnMouseEnter()); }
        foreach (IActionIcons icon in GetComponents<IActionIcons>()) { icon.Entered(); }
    }

    private void OnMouseExit()
    {
        if (mainMenuManager) { mainMenuManager.MouseExitItem(item); }
        foreach (IObjectSpecificActions actions in GetComponents<IObjectSpecificActions>()) { StartCoroutine(actions.ActionsToPerformOnMouseExit()); }
        foreach (IActionIcons icon in GetComponents<IActionIcons>()) { icon.Exit(); }
    }
}
