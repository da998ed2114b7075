/*
 * Runs one timed round in which timer moves with scaled frame time through five phases ending at
 * timeDifficult1 to timeDifficult5 (10, 20, 30, 40 and 50 s by default). Each phase has its own
 * spawn interval, label, countdown and background colour. Enemies from Monsters appear at the
 * spawner's x and a random height, and phases 1–4 use only the first one to four entries, so phase
 * 4 needs at least four. After the last phase a new high score is saved and the End scene loads.
 * Taps on the pause and unpause texts toggle Time.timeScale.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

	//Score
	private Score score;
	private int playerScore;
	private GameObject guiScore;
	
	//Enemy spawning
	public GameObject[] Monsters;
	private int index;

	//screen
	public GameObject Camera;

	//Level
	public float timer;
	public GUIText level;
	public GUIText timeleft;
	private float counter;

	//Pause
	public GUIText pause;
	public GUIText unpause;

	//Spawnrate & difficulty
	public float timeDifficult1 = 10;
	public float timeDifficult2 = 20;
	public float timeDifficult3 = 30;
	public float timeDifficult4 = 40;
	public float timeDifficult5 = 50;
	public float maxSpawnHeight = 5.6f;
	public float minSpawnHeight = -5.6f;

	/// <summary>
	/// This is the interval actually compared with counter. Each phase copies its spawnRateN here
	/// after its spawn check, so a new phase's rate applies from the next frame.
	/// </summary>
	private float spawnRate = 2.5f;
	public float spawnRate1 = 2.5f;
	public float spawnRate2 = 2f;
	public float spawnRate3 = 1.5f;
	public float spawnRate4 = 1f;
	public float spawnRate5 = 0.75f;

	//RandomChoice
	private int randomChoice;
	private Vector3 pos;

	// Use this for initialization
	void Start () {
		//Find reference to the ScoreCount
		guiScore = GameObject.Find ("gui_score");
		score = guiScore.GetComponent<Score> ();

		//Make the unpause button disappear
		unpause.guiText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Escape-button
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}

		//TouchControl for pausing
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (pause.guiText.HitTest(Input.GetTouch(0).position)&& pause.guiText.enabled)
				{
					// With timeScale 0, Time.deltaTime is 0, so counter and timer stop and the
					// round freezes.
					Time.timeScale = 0;
					pause.guiText.enabled = false;
					unpause.guiText.enabled = true;

				}
				// The enabled checks make each text respond only while it is shown.
				if (unpause.guiText.HitTest(Input.GetTouch(0).position) && unpause.guiText.enabled)
				{
						Time.timeScale = 1;
						pause.guiText.enabled = true;
						unpause.guiText.enabled = false;
				}
			}
		}

		// counter tracks time since the last spawn and timer tracks the whole round. timer is
		// public, so a nonzero starting value shortens phase 1.
		counter = counter + Time.deltaTime;
		timer = timer + Time.deltaTime;

		//Level1
		if (timer <= timeDifficult1)
		{
			// Shows the countdown to the end of the phase as a raw float; for example, timer 3.25
			// gives 6.75.
			float showTime = timeDifficult1 - timer;
			timeleft.text = showTime.ToString ();

			if (counter >= spawnRate){

				// Integer Random.Range excludes its maximum, so this always gives 0 and phase 1
				// spawns only Monsters[0]. Later phases pick 0–1, 0–2 and 0–3.
				index = UnityEngine.Random.Range(0,1);
				// The height is uniform between minSpawnHeight and maxSpawnHeight, which are ±5.6
				// by default.
				pos = new Vector3(gameObject.transform.position.x, UnityEngine.Random.Range (minSpawnHeight, maxSpawnHeight));
				Instantiate(Monsters[index], pos, Quaternion.Euler(0,0,0));
				counter = 0;
			}
			spawnRate = spawnRate1;
			level.text = "phase 1";
			// Lerp between two identical colours returns that colour whatever Time.time is, so
			// each phase just sets a fixed background.
			Camera.camera.backgroundColor = Color.Lerp (Color.black, Color.black, Time.time);
		}

		//Level2
		else if (timer <= timeDifficult2)
		{
			float showTime = timeDifficult2 - timer;
			timeleft.text = showTime.ToString ();
			if (counter >= spawnRate){

				//choose random between 1 & 2
				index = UnityEngine.Random.Range(0,2);
				pos = new Vector3(gameObject.transform.position.x, UnityEngine.Random.Range (minSpawnHeight, maxSpawnHeight));
				Instantiate(Monsters[index], pos, Quaternion.Euler(0,0,0));
				counter = 0;
			}
			spawnRate = spawnRate2;
			level.text = "phase 2";
			Camera.camera.backgroundColor = Color.Lerp (Color.blue, Color.blue, Time.time);
		}

		//Level3
		else if (timer <= timeDifficult3)
		{
			float showTime = timeDifficult3 - timer;
			timeleft.text = showTime.ToString ();
			if (counter >= spawnRate){

				//choose random between 1 & 3
				index = UnityEngine.Random.Range(0,3);
				pos = new Vector3(gameObject.transform.position.x, UnityEngine.Random.Range (minSpawnHeight, maxSpawnHeight));
				Instantiate(Monsters[index], pos, Quaternion.Euler(0,0,0));
				counter = 0;
			}
			spawnRate = spawnRate3;
			level.text = "phase 3";
			Camera.camera.backgroundColor = Color.Lerp (Color.green, Color.green, Time.time);
		}

		//Level4
		else if (timer <= timeDifficult4)
		{
			float showTime = timeDifficult4 - timer;
			timeleft.text = showTime.ToString ();
			if (counter >= spawnRate){
				
				//choose random between 1 & 4
				index = UnityEngine.Random.Range(0,4);
				pos = new Vector3(gameObject.transform.position.x, UnityEngine.Random.Range (minSpawnHeight, maxSpawnHeight));
				Instantiate(Monsters[index], pos, Quaternion.Euler(0,0,0));
				counter = 0;
			}
			spawnRate = spawnRate4;
			level.text = "phase 4";
			Camera.camera.backgroundColor = Color.Lerp (Color.red, Color.red, Time.time);
		}

		//Level5
		else if (timer < timeDifficult5)
		{
			float showTime = timeDifficult5 - timer;
			timeleft.text = showTime.ToString ();
			if (counter >= spawnRate){
				
				//choose random between 1 & MonstherArraySize
				index = UnityEngine.Random.Range(0,Monsters.Length);
				pos = new Vector3(gameObject.transform.position.x, UnityEngine.Random.Range (minSpawnHeight, maxSpawnHeight));
				Instantiate(Monsters[index], pos, Quaternion.Euler(0,0,0));
				counter = 0;
			}
			spawnRate = spawnRate5;
			level.text = "phase 5";
			Camera.camera.backgroundColor = Color.Lerp (Color.grey, Color.grey, Time.time);
		}

		//Check for New Highscore
		else if (timer >= timeDifficult5)
		{
			// Finish records the score before the End scene replaces this one.
			Finish ();
			Application.LoadLevel("End");
		}
	}

	void Finish () 
	{
		level.text = "Terminé !";
		// GetInt gives 0 when no Highscore is saved, so the first positive score becomes the
		// record.
		playerScore = score.score;
		if(playerScore > PlayerPrefs.GetInt ("Highscore"))
		{
			PlayerPrefs.SetInt ("Highscore", playerScore);
			level.text = "New record !";
		}
		Destroy (this.gameObject);
	}
}
