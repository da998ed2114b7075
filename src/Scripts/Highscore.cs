/*
 * Shows the saved Highscore as "BEST: n" once at wake, and GetInt gives 0 when none exists.
 */
using UnityEngine;

public class Highscore : MonoBehaviour
{
	
	private int highscore;
	// Use this for initialization
	void Awake ()
	{
		highscore = PlayerPrefs.GetInt ("Highscore");
		guiText.text = "BEST: " + highscore.ToString ();
	}
}
