/*
 * Drives an obstacle that gets one leftward push at start and is removed once it passes x = -15.
 * Each ApplyDamage message costs one health point, and at zero the obstacle adds 10 to the shared
 * Score, spawns an asteroid explosion and destroys itself.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {

	public AudioClip hitSound;
	
	public int health = 3;
	public float speed = 400;
	
	private GameObject guiScore;
	private Score score;
	private int extraScore = 10;
	
	// Use this for initialization
	void Start () {
		rigidbody2D.AddForce (new Vector2 (-speed, rigidbody2D.velocity.y));
		
		guiScore = GameObject.Find ("gui_score");
		score = guiScore.GetComponent<Score> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x < -15f)
		{
			Destroy(this.gameObject);
		}
	}
	
	void ApplyDamage () {
		health --;
		// With the default health of 3, the first two hits only play hitSound and the third calls
		// Death.
		if (health <= 0) 
		{
			Death();
		}
		else
		{
			audio.PlayOneShot(hitSound);
		}
	}
	
	void Death () {
		score.AddToScore (extraScore);
		ParticleEffectHelper.Instance.ExplosionAsteroid (this.gameObject.transform.position);
		Destroy (this.gameObject);
	}
}
