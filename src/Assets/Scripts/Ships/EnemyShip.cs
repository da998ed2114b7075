/*
 * Moves an enemy ship left and removes it past x = -15. Every 1/fireRate seconds it spawns
 * enemyBullet one unit to its left and plays bulletSound. Hits lower its health, and at zero the
 * ship adds extraScore (1000 by default) to the shared Score and explodes.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour {

	public GameObject enemyBullet; //bullet prefab

	public AudioClip hitSound;
	public AudioClip bulletSound;
	
	public int health = 2;
	public float speed = 300;
	public float fireRate = 0.75f; //higher = more shots per second
	private float counter;
	Vector3 offsetPos = new Vector3(-1f, 0f);
	private Vector3 newPos;

	private GameObject guiScore;
	private Score score;
	public int extraScore = 1000;
	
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
		
		counter = counter + Time.deltaTime;
		// counter is reset to 0 rather than reduced, so time beyond the interval is dropped; with
		// 0.75 the ship fires about every 1.33 s.
		if(counter >= 1/fireRate)
		{
			newPos = this.gameObject.transform.position + offsetPos;
			// offsetPos puts the bullet one unit in front of the leftward-moving ship.
			Instantiate(enemyBullet, newPos, Quaternion.Euler(0,0,0));
			audio.PlayOneShot(bulletSound);
			counter = 0;
		}
	}
	
	void ApplyDamage () {
		health --;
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
		ParticleEffectHelper.Instance.ExplosionEnemyShip (this.gameObject.transform.position);
		Destroy (this.gameObject);
	}
}
