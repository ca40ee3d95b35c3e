using UnityEngine;

public class MusicTest : MonoBehaviour {
	
	void Update () {
		if (Time.frameCount % 20 == 0) {
						float s = PlayerPrefs.GetFloat ("musci");
						Debug.Log ("看你什么时候变---" + s);
				}
	}
}
