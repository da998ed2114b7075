using UnityEngine;

public class Weapon : MonoBehaviour {
	
	public GameObject bullet;

	public AudioClip bulletSound;
	public float fireRate = 5; //higher = more shots per second

	private Vector3 newPos;

	private float counter;

	Vector3 offsetPos = new Vector3(1f, 0f);

	
	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;

		// Fires while any finger is down, at most once per 1/fireRate, which is 0.2 s at the
		// default 5.
		if (Input.touchCount > 0 && counter > (1 / fireRate)) 
		{
			newPos = this.gameObject.transform.position + offsetPos;
			Instantiate(bullet, newPos, Quaternion.Euler(0,0,0));
			audio.PlayOneShot(bulletSound);
			counter = 0;
		}
	}
}
