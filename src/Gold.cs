/*
 * Moves a coin object during a run, only while StateMain.OnGame is true. Coins tagged "gold" drift
 * forward, spin randomly and bob, then after 0.6 s destroy themselves and count as collected.
 * Other coins fly toward the character, curving and accelerating each frame.
 */
using UnityEngine;
using System;

public class Gold : MonoBehaviour
{
    public bool isFly = true;
	GameObject girl;
	float angle;
	float jiao;
	float DisMi;
	Vector3 newV;
	private float speed = 1.0f;
	private float xiang = 1.0f;
	void Start()
	{
		angle = 0;
		jiao = 0;
		girl = GameObject.Find("Gril002Use");
		float X = this.transform.position.x - girl.transform.position.x;
		float Z = this.transform.position.z - girl.transform.position.z;
		// Horizontal (x–z) distance at spawn, fixed for the coin's life; it scales the flight
		// curve in Update.
		DisMi = Mathf.Sqrt(X * X + Z * Z);
        if (this.transform.tag == "gold")
        {
            isFly = false;
            Invoke("DestroySelf", 0.6f);
        }
        else
        {
            isFly = true;
        }
       
	}

	void Update()
	{
		if (StateMain.OnGame)
		{
			if (isFly)
			{
				newV = new Vector3(girl.transform.position.x, girl.transform.position.y + 1.5f, girl.transform.position.z);
				transform.Translate(new Vector3(0, angle, speed) * Time.deltaTime);
				transform.LookAt(newV);
				// jiao grows faster for closer coins and as speed rises. angle is the sine of jiao
				// in degrees, divided by DisMi/5 and scaled by speed, which gives the vertical
				// arc.
				jiao += speed * 6 / DisMi;
				angle = Mathf.Sin(jiao * Mathf.PI / 180) / (DisMi / 5) * speed;
				speed += 0.2f;
			}
			else
			{
				transform.Translate(new Vector3(0, 0, 5) * Time.deltaTime);
				xiang += 9;

				// Integer Random.Range excludes the maximum, so UpOrDown is always 1 and Side is
				// -1, 0 or 1.
				int UpOrDown = UnityEngine.Random.Range(1, 2);
				int DegreesOfRotation = UnityEngine.Random.Range(5, 15);
				int Side = UnityEngine.Random.Range(-1, 2);
				transform.Rotate(new Vector3(UpOrDown, DegreesOfRotation, Side));
				transform.position = new Vector3(transform.position.x, transform.position.y + Mathf.Sin(xiang * 3.1415f / 180) / 6, transform.position.z);
			}
		}

	}
	private void DestroySelf()
	{
		Destroy(gameObject);
		// Counts as a collected coin like GirlRun.DoIt, but without the sound, saved gold or
		// score.
		StateMain.CoinNum++;
		AchievementSituation achievementSituation = GameObject.FindGameObjectWithTag("AchievementSituation").GetComponent<AchievementSituation>();
		if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("OneBureauGetMoney"))
		{
			achievementSituation.OneBureauGetMoney++;
		}
		if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeGetMoney"))
		{
			achievementSituation.CumulativeGetMoney++;
		}
	}
}
