/*
 * Gives songs the object-specific mouse actions as coroutines that do nothing beyond yielding
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SongsActions : MonoBehaviour, IObjectSpecificActions {
    public IEnumerator ActionsToPerformOnMouseDown() {
        // Each yields one frame, then finishes.
        yield return null;
    }
    public IEnumerator ActionsToPerformOnMouseEnter() {
        yield return null;
    }
    public IEnumerator ActionsToPerformOnMouseExit() {
        yield return null;
    }
}
