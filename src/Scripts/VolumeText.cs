using UnityEngine;

/// <summary>
/// Updates this text on every OnGUI pass: a volume of exactly 0 reads "Volume Off" and anything
/// else "Volume On".
/// </summary>
public class VolumeText : MonoBehaviour {
	void OnGUI () {
		if(AudioListener.volume == 0) {
			guiText.text = "Volume Off";
		}
		else {
			guiText.text = "Volume On";
		}
	}
}
