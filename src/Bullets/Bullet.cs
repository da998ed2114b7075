/*
 * Pushes a projectile along x by speed once at start and removes it beyond ±20. On touching an
 * Enemy-tagged collider it broadcasts ApplyDamage to that object and its children, then destroys
 * itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	
	public float speed = 1000;
	
	// Use this for initialization
	void Start () {
		rigidbody2D.AddForce (new Vector2 (speed, rigidbody2D.velocity.y));
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.position.x > 20f || gameObject.transform.position.x < -20f)
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Enemy")
		{
			// DontRequireReceiver lets Enemy-tagged objects without ApplyDamage be hit without an
			// error.
			other.BroadcastMessage("ApplyDamage", SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}
}
