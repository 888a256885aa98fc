/*
 * Implements IObjectSpecificActions with three coroutines that each just wait one frame, so this
 * object adds no behavior for mouse down, enter or exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExtraWorksheetsActions : MonoBehaviour, IObjectSpecificActions
{
    public IEnumerator ActionsToPerformOnMouseDown()
    {
        yield return null;
    }

    public IEnumerator ActionsToPerformOnMouseEnter()
    {
        yield return null;
    }

    public IEnumerator ActionsToPerformOnMouseExit()
    {
        yield return null;
    }
}
