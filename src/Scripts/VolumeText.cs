using UnityEngine;

public class VolumeText : MonoBehaviour {
	void OnGUI () {
		if(guiText.text.Equals("Volume On")) {
			guiText.text = "Volume Off";
		}
		else {
			guiText.text = "Volume On";
		}
	}
}
