/*
 * Pauses or resumes an AudioSource and swaps the button's sprite to match. A UI pointer-down and
 * OnMouseDown both run the same toggle, and ExternalStop lets other code force the paused state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MusicButton : MonoBehaviour, IPointerDownHandler
{
	private Image myImage;
	public Sprite musicButtonEnabled;
	public Sprite musicButtonDissabled;
	public AudioSource musicAudiosource;

	public void Start()
	{
		myImage = GetComponent<Image>();
	}

	public void OnMouseDown()
	{
		ActionForMusic();
	}

	void ActionForMusic()
	{
		// The state is read from the source's isPlaying each time, not from a stored flag.
		if (musicAudiosource.isPlaying)
		{
			myImage.sprite = musicButtonDissabled;
			musicAudiosource.Pause();
		}
		else
		{
			musicAudiosource.Play();
			myImage.sprite = musicButtonEnabled;
		}
	}

public void OnPointerDown(PointerEventData eventData)
	{
		ActionForMusic();
	}
	public void ExternalStop()
	{
		myImage.sprite = musicButtonDissabled;
		musicAudiosource.Pause();

	}

}
