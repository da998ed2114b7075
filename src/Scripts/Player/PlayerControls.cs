using UnityEngine;

public class PlayerControls : MonoBehaviour {
	
	public float playerSpeed = 16;

	private Vector3 pos;						//a world position calculated from the touch's screen position
	private Vector3 newPos;						//the new calculated position for the player ship
	private GameObject cam;

	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("Main Camera");
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				// With several fingers down, each touch moves the ship in turn and the last one
				// wins.
				pos = cam.camera.ScreenToWorldPoint (touch.position);		//convert the touch point to a point in the world
				// Ignores touches within 0.1 units of the ship's height.
				if (pos.y > transform.position.y + 0.1 || pos.y < transform.position.y - 0.1) {
					//calculate the new position based on the touch y position
					newPos = transform.position;
					// t = deltaTime × 20 is about 0.33 at 60 fps, which moves the ship roughly
					// three quarters of the way to the touch. t is clamped to 1 below 20 fps, and
					// then the ship stays put.
					newPos.y = Mathf.SmoothStep (pos.y, transform.position.y, Time.deltaTime * 20);
					transform.position = newPos;
			}
		}
		}
	}
}
