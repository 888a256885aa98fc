using UnityEngine;

public class DestroyMeOnPlay : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Object exists only in the editor and is removed as soon as play starts.
        Destroy(gameObject);
    }
}
