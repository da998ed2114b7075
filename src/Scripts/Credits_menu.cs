/*
 * Runs the credits screen. Escape quits, and a new touch on return_menu loads the Menu scene.
 */
using UnityEngine;

public class Credits_menu : MonoBehaviour {

	public GUIText return_menu;
	// Use this for initialization
	void Start () {
		string volumeSetting = PlayerPrefs.GetString("Volume");

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (return_menu.guiText.HitTest(Input.GetTouch(0).position))
				{
					if (return_menu.guiText.HitTest(Input.GetTouch(0).position))
					{
						Application.LoadLevel("Menu");
					}
				}
			}
		}
	}
	void PlaySound(AudioClip audioClip)
	{
			// The clip is swapped onto the shared AudioSource before Play, so each call replaces
			// what that source was playing.
			audio.clip = audioClip;
			audio.Play();
	}
}
