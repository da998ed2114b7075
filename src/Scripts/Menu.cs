/*
 * Runs the main menu. It restores the saved Volume preference, then maps each new touch to one
 * button: play, volume toggle, quit, credits or how-to. Volume is stored as the strings "True" and
 * "False", which MusicManager and the other screens also read.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	//Buttons
	public GUIText play;
	public GUIText credits;
	public GUIText howto;
	public GUIText volume;
	public GUIText quit;

	public AudioClip buttonSound;

	// Use this for initialization
	void Start () {
		// Any value other than "True" or "False", including an unset key, is treated as first run
		// and saved as "True".
		string volumeSetting = PlayerPrefs.GetString("Volume");
		if (volumeSetting == "True")
		{
			volume.text = "Volume On";
			AudioListener.volume = 1;
		} else if (volumeSetting == "False") {
			volume.text = "Volume Off";
			AudioListener.volume = 0;
		} else {
			PlayerPrefs.SetString("Volume", "True");
			volume.text = "Volume On";
			AudioListener.volume = 1;
		}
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
				// The else-if chain means one touch triggers at most one button, checked in this
				// order.
				if (play.guiText.HitTest(Input.GetTouch(0).position)) 
				{
					PlaySound (buttonSound);
					Application.LoadLevel("Game"); 
				}
                else if (volume.guiText.HitTest(Input.GetTouch(0).position))
				{
					// Toggles between the two stored strings. The button sound is played only when
					// switching back on.
					if (PlayerPrefs.GetString("Volume") == "True")
					{
						volume.text = "Volume Off";
						PlayerPrefs.SetString("Volume", "False");
						AudioListener.volume = 0;
					} else if (PlayerPrefs.GetString("Volume") == "False") {
						PlaySound (buttonSound);
						volume.text = "Volume On";
						PlayerPrefs.SetString("Volume", "True");
						AudioListener.volume = 1;
					}
				}
				else if (quit.guiText.HitTest(Input.GetTouch(0).position))
				{
					if (quit.guiText.HitTest(Input.GetTouch(0).position))
					{ 
						Application.Quit();
					}
				}
				else if (credits.guiText.HitTest(Input.GetTouch(0).position))
				{
					Application.LoadLevel("credits"); 
				}
				else if(howto.guiText.HitTest(Input.GetTouch(0).position))
				{
					Application.LoadLevel("Howto"); 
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
