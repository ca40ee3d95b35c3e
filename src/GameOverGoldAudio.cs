using UnityEngine;

public class GameOverGoldAudio : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}

	/** 自销毁方法 */
	void overAudio()
	{
		Destroy(gameObject);
	}

}
