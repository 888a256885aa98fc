using UnityEngine;

/// <summary>
/// Picks the page-change animation and plays it: one of the usual ones (curtains, circles, black
/// triangles), the book-switch one, or the animation that a page hands over.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    /// <summary>The usual animations, each an object with an ITransitionAnimation.</summary>
    public GameObject[] transitionAnimations;
    public GameObject bookTypeSwitchAnimation;
    private ITransitionAnimation currentAnimation;

    public void LoadSceneSpecificAnimation(GameObject animatorObject)
    {
        Prepare(animatorObject);
    }

    public void LoadAnimation(SpecialAnimationTransitions specialAnimation)
    {
        if (specialAnimation == SpecialAnimationTransitions.BookTypeSwitch)
        {
            Prepare(bookTypeSwitchAnimation);
        }
        else
        {
            Prepare(transitionAnimations[Random.Range(0, transitionAnimations.Length)]);
        }
    }

    /// <summary>The animations turn themselves off when their exit ends, so the chosen one is turned on.</summary>
    private void Prepare(GameObject animationObject)
    {
        animationObject.SetActive(true);
        currentAnimation = animationObject.GetComponent<ITransitionAnimation>();
    }

    public void PlayTransitionAnimationEnter()
    {
        currentAnimation.ExecuteSceneTransitionAnimationEnter();
    }

    public float ReturnLengthOfEnterAnimation()
    {
        return currentAnimation.ReturnLengthOfEnterAnimation();
    }

    public void PlayTransitionAnimationExit()
    {
        currentAnimation.ExecuteSceneTransitionAnimationExit();
    }
}
