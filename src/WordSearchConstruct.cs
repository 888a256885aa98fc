/*
 * Implements IModules with a Setup method whose body is empty.
 */
using UnityEngine;

public class WordSearchConstruct : MonoBehaviour, IModules
{
    public void Setup(bool isAutoCreation)
    {

    }

}
