/*
 * Handles the game-over buttons. A new touch on retry reloads Game and one on menu loads Menu.
 */
using UnityEngine;

public class GameNav : MonoBehaviour {
	
	public GUIText retry;
	public GUIText menu;
	public AudioClip buttonSound;
	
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
				// The enabled checks keep the texts inert until PlayerHealth shows them at death.
				// return stops one touch from triggering both loads.
				if (retry.guiText.HitTest(Input.GetTouch(0).position) && retry.guiText.enabled)
				{
					PlaySound (buttonSound);
					Application.LoadLevel("Game");
					return;
				}
				if (menu.guiText.HitTest(Input.GetTouch(0).position) && menu.guiText.enabled)
				{
					PlaySound (buttonSound);
					Application.LoadLevel("Menu");
					return;
				}
			}
		}
	}
	void PlaySound(AudioClip audioClip)
	{
			audio.clip = audioClip;
			audio.Play();
	}
}
