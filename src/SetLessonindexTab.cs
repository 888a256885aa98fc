/*
 * On a click that isn't over UI, records tabIndexToSet in BookNavigation, then has the scene's
 * GameMaster load linkedScenePath.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SetLessonindexTab : MonoBehaviour
{
    [SerializeField] int tabIndexToSet = -1;
    [SerializeField] string linkedScenePath;

    private void OnMouseDown()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            BookNavigation.lessonIndexOfLastTask = tabIndexToSet;
            FindObjectOfType<GameMaster>().LoadSceneByPath(linkedScenePath);
        }
    }
}
