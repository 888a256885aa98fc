using System.Collections;
using UnityEngine;

/// <summary>
/// A paint blob thrown by the brush. Its behaviour comes with the interactive tasks work.
/// </summary>
public class PaintBlob : MonoBehaviour
{
    public IEnumerator BlobsLifeUI(Vector3 direction, Transform blobContainer, Color color) { yield break; }
}
