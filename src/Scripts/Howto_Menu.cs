using UnityEngine;

public class Howto_Menu : MonoBehaviour {
	
	public GUIText gui_return;
	
	// Use this for initialization
	void Start () {
		string volumeSetting = PlayerPrefs.GetString("Volume");
		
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
				// Any touch that starts on the return text leaves this screen.
				if (gui_return.guiText.HitTest(Input.GetTouch(0).position))
				{
					Application.LoadLevel("menu");
				}
				
			}
		}
	}
}
