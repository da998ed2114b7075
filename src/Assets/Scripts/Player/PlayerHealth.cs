/*
 * Ends the game when the player touches an Enemy-tagged trigger: it freezes time, shows the hidden
 * title, retry and menu texts, and saves the score if it beats the stored Highscore. GameNav acts
 * on the retry and menu texts while they are enabled.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	
	#region Variables
	public GUIText title;
	public GUIText retry;
	public GUIText menu;
	private GameObject guiScore;
	private Score score;
	private int playerScore;
	#endregion

	#region Start
	void Start(){

		// Time.timeScale persists across scene loads, so it is reset here because Death sets it to
		// 0.
		Time.timeScale = 1;
		
		title.enabled=false;
		retry.enabled=false;
		menu.enabled=false;

		guiScore = GameObject.Find ("gui_score");
		score = guiScore.GetComponent<Score> ();
	}
	#endregion

	#region Trigger
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Enemy")
		{
			//Instantiate particles and sound for explosion
			ParticleEffectHelper.Instance.ExplosionPlayer (this.gameObject.transform.position);
			Death();
		}
	}
	#endregion

	#region Death
	void Death(){

		Time.timeScale = 0;

		title.enabled=true;
		retry.enabled=true;
		menu.enabled=true;

		playerScore = score.score;

		// GetInt returns 0 when no Highscore is saved, so any positive score is stored on the
		// first death.
		if (playerScore > PlayerPrefs.GetInt ("Highscore")) 
		{
			PlayerPrefs.SetInt ("Highscore", playerScore);
		}
		
		Destroy (this.gameObject);
	}
	#endregion

}
