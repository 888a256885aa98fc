// Stand-in for the Unity events module (UnityEngine.Events): src imports the namespace but uses none of its types.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
