/*
 * Logs the saved float under key musci every 20th frame.
 */
using UnityEngine;

public class MusicTest : MonoBehaviour {
	
	void Update () {
		if (Time.frameCount % 20 == 0) {
						float music = PlayerPrefs.GetFloat ("musci");
						Debug.Log ("看你什么时候变---" + music);
				}
	}
}
