/*
 * Implements the object-specific mouse-down, enter and exit actions as coroutines that only wait
 * one frame and do nothing else.
 */
using System.Collections;
using UnityEngine;

public class NeonWordlistActions : MonoBehaviour, IObjectSpecificActions {

    public IEnumerator ActionsToPerformOnMouseDown() {
        yield return null;

    }
    public IEnumerator ActionsToPerformOnMouseEnter() {
        yield return null;

    }
    public IEnumerator ActionsToPerformOnMouseExit() {
        yield return null;

    }


}
