/*
 * Emits fading sprite particles behind a moving mouse, reusing GameObjects from a pool.
 * FixedUpdate starts a spawn whenever the mouse moved more than 16 pixels since the previous
 * physics step. Each spawn takes one particle from the pool, animates it and puts it back after
 * lifeTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParticleEmiterUI : MonoBehaviour
{
    Vector2 LastMousePosition;
    public List<GameObject> storedParticles = new List<GameObject>();
    public Sprite[] ListOfSprites;

    public float lifeTime = 1;

    public void Start()
    {
        LastMousePosition = Input.mousePosition;
    }

    public System.Collections.IEnumerator SpawnParticle()
    {
        // When the pool is empty no particle is spawned.
        if (storedParticles.Count > 0)
        {
            GameObject newParticle = storedParticles[storedParticles.Count - 1];

            storedParticles.RemoveAt(storedParticles.Count - 1);

            newParticle.transform.position = transform.position;
            newParticle.transform.localScale = Vector3.one;
            // Restores full alpha, because the particle was faded out on its last use.
            LeanTween.alpha(newParticle, 1, 0);
            RectTransform rect = newParticle.transform as RectTransform;
            newParticle.GetComponent<Image>().sprite = ListOfSprites[UnityEngine.Random.Range(0, ListOfSprites.Length)];

            // Particles drift downward by 140 times the absolute vertical mouse delta, and
            // sideways by 140 times the signed horizontal delta.
            LeanTween.moveY(rect, rect.anchoredPosition.y - 140 * Mathf.Abs(Input.GetAxis("Mouse Y")), 0.4f);
            LeanTween.moveX(rect, rect.anchoredPosition.x + 140 * Input.GetAxis("Mouse X"), 0.4f);

            LeanTween.scale(rect, Vector3.zero, lifeTime);
            LeanTween.alpha(newParticle, 0, lifeTime);

            yield return new WaitForSeconds(lifeTime);

            // Returned to the pool only once its shrink and fade have finished.
            storedParticles.Add(newParticle);

        }
    }

    public System.Collections.IEnumerator SpawnByMovement()
    {
        // Per-frame variant with a 10-pixel threshold. It updates LastMousePosition only when it
        // spawns, so slow movement adds up until it crosses the threshold.
        while (true)
        {
            if (Vector2.Distance(LastMousePosition, Input.mousePosition) > 10)
            {
                StartCoroutine(SpawnParticle());
                LastMousePosition = Input.mousePosition;
            }
            yield return null;
        }
    }

    public void FixedUpdate()
    {
        if (Vector2.Distance(LastMousePosition, Input.mousePosition) > 16)
        {
            StartCoroutine(SpawnParticle());
        }

        // Updated every step, so the threshold measures movement per fixed step. At 20 pixels per
        // step, one particle spawns per step.
        LastMousePosition = Input.mousePosition;
    }
}
