/*
 * Scales the object to scaleModifier, 1.2 by default, when given true, and back to 1 when given
 * false.
 */
using UnityEngine;

public class ImageButtonInteraction : MonoBehaviour
{

    public float scaleModifier = 1.2f;
    public void ImageButtonAnimation(bool Enter)
    {
        if (Enter) { transform.localScale = (Vector3.one * scaleModifier); } else { transform.localScale = (Vector3.one); }
    }
}
