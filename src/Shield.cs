/*
 * Animates a shield sprite while StateMain reports the game running or the death state. Every 0.07
 * seconds it shows the next of eleven frames and turns a little further around the z axis.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

    public UISprite skillcan;
    int i = 0;
    string[] thisName = {"fanghuzhao0","fanghuzhao1","fanghuzhao2",
                        "fanghuzhao3","fanghuzhao4","fanghuzhao5",
                        "fanghuzhao6", "fanghuzhao7","fanghuzhao8",
                        "fanghuzhao9","fanghuzhao10" };
	// Use this for initialization
	void Start () {
        InvokeRepeating("SkillCanView", 0f, 0.07f);
	}
	
    void SkillCanView()
    {
        if (StateMain.OnGame || StateMain.OnDeath)
        {
            // The counter wraps the frames from 0 to 10, so when i is 12 it shows frame 1. The
            // angle keeps growing by 3 degrees a tick, and 120 ticks make a full turn.
            skillcan.spriteName = thisName[i++ % 11];
            transform.localEulerAngles = new Vector3(0f, 0f, i * 3);

        }
    }
}
