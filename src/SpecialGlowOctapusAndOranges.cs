using UnityEngine;
using UnityEngine.UI;

public class SpecialGlowOctapusAndOranges : MonoBehaviour
{
    AudioSource audioSource;
    public int counter;
    /// <summary>
    /// Needs at least four images; indices 0 to 3 are used.
    /// </summary>
    public Image[] glowImages;

    // Start is called before the first frame update
    public void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Steps advance only while the track plays; a pause keeps the current glows. Before the
        // first step's time the counter starts again, so each play from the start shows them.
        if(audioSource.isPlaying)
        {
            if(audioSource.time < 31.9f)
            {
                counter = 0;
            }
            // Each step needs both its time and the step before it, which keeps the fixed order.
            if(counter == 0 && audioSource.time > 31.9f)
            {
                counter++;
                glowImages[1].enabled = true;
            }
            else if(counter == 1 && audioSource.time > 33.3f)
            {
                counter++;
                glowImages[1].enabled = false;

            }
            if(counter == 2 && audioSource.time > 34.8f)
            {
                counter++;
                glowImages[2].enabled = true;
            }
            if(counter == 3 && audioSource.time > 36.9f)
            {
                counter++;
                glowImages[2].enabled = false;
            }
            if(counter == 4 && audioSource.time > 41.0f)
            {
                counter++;
                glowImages[0].enabled = true;
                glowImages[3].enabled = true;
            }
            if(counter == 5 && audioSource.time > 46.0f)
            {
                counter++;
                glowImages[0].enabled = false;
                glowImages[3].enabled = false;
            }

        }

    }
};
