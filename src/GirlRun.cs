/*
 * Controls the player character's Animator, a rocket object and two cameras during a run. Keys W,
 * S and A trigger flying, a return to running, and losing, each by writing integer parameters to
 * the Animator on "nv-all". Fly and reinstate start InvokeRepeating loops every 0.02 s that step
 * the rocket's and camera's local z by 0.1, and the loops cancel themselves at a bound. DoIt
 * handles a collected coin: it plays the sound, destroys the coin, updates coin and saved gold
 * counters and achievement counters, and adds score.
 */
using UnityEngine;

public class GirlRun: MonoBehaviour
{
    float x = 0;
    float z = 0;
    float w = 0;
    /// <summary>
    /// cameraZ steps between 2.6 and 0, and flyZ between -8 and -1, shared by FlyMove and Regain.
    /// </summary>
    float cameraZ = 2.6f;
    float flyZ = -8f;
    /** 骑士身体增大的变量 */
	int size = 2;
	bool Biggirl = true;
	float y = 1.0f;
	private float banjing = 0.5f;

	/** 吃到金币的音乐 */
	public AudioSource audioGold;

    private Animator playAnimator;
    private CapsuleCollider PlayerCollider;
    public GameObject huojian;
    public GameObject camera;
    public GameObject cameraMain;
	private AchievementSituation achievementSituation;
    void Start()
    {
        playAnimator = GameObject.Find("nv-all").GetComponent<Animator>();
        
        huojian.SetActive(false);
		//执行到这里开始走路
		StateMain.GameReady = true;
        
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            Fly();
            if (playAnimator!=null)
            {
                print("tashi 存在的");
            }
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            reinstate();
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            Lose();
        }

    }
    /// <summary>
    /// 恢复奔跑
    /// </summary>
    public void reinstate()
    {
        // These values must match the transition conditions defined in the Animator controller.
        playAnimator.SetInteger("Run",101);
        playAnimator.SetInteger("Fly1",2);
        playAnimator.SetInteger("Lose1",4);
        huojian.SetActive(false);
        // Regain repeats until cameraZ is back at 2.6.
        InvokeRepeating("Regain", 0, 0.02f);
    }
    public void Lose()
    {
        playAnimator.SetInteger("Lose1",104);
        playAnimator.SetInteger("Run",1);
    }
    public void Fly()
    {
        playAnimator.SetInteger("Fly1", 102);
        playAnimator.SetInteger("Run", 1);
        huojian.SetActive(true);
        InvokeRepeating("FlyMove", 0, 0.02f);
    }
    private void FlyMove()
    {
        // The rocket moves first; the camera only starts moving once flyZ reaches -1, about 70
        // ticks (about 1.4 s) after starting from -8.
        if (flyZ < -1)
        {
            flyZ += 0.1f;
            huojian.transform.localPosition = new Vector3(0, 0.6f, flyZ);
        }
        else
        {
            if (cameraZ>0)
            {
                cameraZ -= 0.1f;
                camera.transform.localPosition = new Vector3(0, 0, cameraZ);
            }
            else
            {
                CancelInvoke("FlyMove");
            }
        }
    }
    private void Regain()
    {
        if (flyZ > -8)
        {
            flyZ -= 0.1f;
            huojian.transform.localPosition = new Vector3(0, 0.6f, flyZ);
        }
        // Camera and rocket move back together here. The loop ends only when cameraZ reaches 2.6,
        // and then both cameras snap to fixed local positions.
        if (cameraZ < 2.6f)
        {
            cameraZ += 0.1f;
            camera.transform.localPosition = new Vector3(0, 0.7f, cameraZ);
        }
        else
        {
            CancelInvoke("Regain");
            camera.transform.localPosition = new Vector3(0, 0.7f, 2.7f);
            cameraMain.transform.localPosition = new Vector3(0, 5.5f, -7.5f);
        }
    }
    void GoRun()
    {
        playAnimator.SetInteger("Run", 0);
    }
	private void BigGirl()
	{
		if (Biggirl)
		{
			transform.localScale = new Vector3(transform.localScale.x + size, transform.localScale.y + size, transform.localScale.z + size);
			size = -2;
			Biggirl = false;
		}
		else
		{
			transform.localScale = new Vector3(transform.localScale.x + size, transform.localScale.y + size, transform.localScale.z + size);
			size = 2;
			Biggirl = true;
		}
	}

	void HuoJianCaiYan(float jiaodu)
	{
		// The degree angle is wrapped and converted to radians, and the rocket is placed on a
		// circle of radius banjing (0.5) at height y. For example, 90° gives about (0, 1, 0.5).
		jiaodu %= 360;
		float hudu = jiaodu * Mathf.PI / 180;
		x = Mathf.Cos(hudu) * banjing;
		z = Mathf.Sin(hudu) * banjing;
		huojian.transform.localPosition = new Vector3(x, y, z);
	}
    /** 吃到金币的回调函数 */
	public void DoIt(GameObject go)
	{
		if (StateMain.isMusic)//这样写可以有效的解决途中切换音乐的功能
		{ audioGold.Play();}
		Destroy(go);
		//***********************************   
		StateMain.CoinNum++;
		//记录金币变化
		PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum") + 1);
		//*********** 移到金币收集时的处理特殊作用 ******//
		if (achievementSituation == null)
		{
			// Looked up by tag once and cached, so the scene must contain an object tagged
			// "AchievementSituation".
			achievementSituation = GameObject.FindGameObjectWithTag("AchievementSituation").GetComponent<AchievementSituation>();
		}
		// Counters are incremented only for achievements currently present in m_AchievementDic.
		if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("OneBureauGetMoney"))
		{
			achievementSituation.OneBureauGetMoney++;
		}
		if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeGetMoney"))
		{
			achievementSituation.CumulativeGetMoney++;
		}
		// Each coin adds 3 × (1 + level × 0.2) to the run score, e.g. 3 × 2 = 6 points at level 5.
		StateMain.OnGameScore += 3 * (1 + PlayerPrefs.GetInt("playLv") * 0.2f);
	}
}
