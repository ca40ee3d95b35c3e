/*
 * Runs the launch logo sequence and applies the stored audio settings. In Awake, if the
 * PlayerPrefs flags "ActivityControl" or "GameOver" are 1, it restores sound and music on the
 * SetingControl found in the scene, clears both flags and destroys the parent logo object.
 * Otherwise it sets every audio value to full or to zero, depending on
 * PurchaseProxy.CheckGameBackgroundMusic, and saves that choice. Start then waits m_WaitTime
 * seconds, destroys the first TweenAlpha and enables the second.
 */
using UnityEngine;
using System.Collections;

public class GameLogoFade : MonoBehaviour {
	/** 标志数组 0--->logo  1---->text */
	public TweenAlpha[] m_TweenAlpha;


	/** 游戏启动欢迎等待时间 */
	public float m_WaitTime = 2.5f;

	private SetingControl sc;
	// Use this for initialization
	void Awake()
	{
		Debug.Log("-------------GameLogoFade---------Awake--------");
		int status = PlayerPrefs.GetInt("ActivityControl");
		int GameOver = PlayerPrefs.GetInt("GameOver");
		//获取游戏中的控制中心脚本
		sc = FindObjectOfType<SetingControl>();
		// Either flag set to 1 skips the logo. GameOver.GOMain sets "GameOver" before loading
		// scene 0.
		if ((status == 1)||(GameOver==1))
		{
			if (sc)
			{
				float From_UIMusicValue = sc.m_Music.value;
				float Music = PlayerPrefs.GetFloat("musci");
				float From_UISoundValue = sc.m_Sound.value;
				float Sound = PlayerPrefs.GetFloat("sound");
				//************音效及声音的设置
				if (Sound == 0)
				{
					sc.m_Sound.value = 0;
				}
				// A stored music value of 0 silences the background source. Any other value only
				// starts playback through PlayMusic and does not set the volume here.
				if (Music == 0)
				{
					sc.m_BackgroundMusic.volume = 0;
				}
				else
				{
					sc.PlayMusic();
				}
				Debug.Log(From_UIMusicValue + "***" + Music + "**" + sc.m_BackgroundMusic.volume + "new--" 
				+ From_UISoundValue + "..." + Sound );
				//*********************************
			}
			// Both flags are cleared so that the next launch without them takes the first-run
			// path.
			PlayerPrefs.SetInt("ActivityControl", 0);
			PlayerPrefs.SetInt("GameOver", 0);
			//如果玩家不是第一次进入游戏则直接销毁加载动画
			Destroy(transform.parent.gameObject);

		}else{
			if (sc)
			{
				//**********************启动判断,第一次进入游戏编辑子对象的active
				if (PurchaseProxy.CheckGameBackgroundMusic())
				{
					sc.m_Music.value = 1.0f;
					sc.m_Sound.value = 1.0f;
					sc.m_BackgroundMusic.volume = 1.0f; ;
					PlayerPrefs.SetFloat("musci",1.0f);
					PlayerPrefs.SetFloat("sound",1.0f);
					Debug.Log("--------------PurchaseProxy.CheckGameBackgroundMusic--------true--------");
				}else{
					sc.m_Music.value =  0;
					sc.m_Sound.value = 0;
					sc.m_BackgroundMusic.volume = 0;
					PlayerPrefs.SetFloat("musci",0f);
					PlayerPrefs.SetFloat("sound",0f);
					Debug.Log("--------------PurchaseProxy.CheckGameBackgroundMusic--------false--------");
				}

			}

			if (sc) Debug.Log("**********************" + sc.m_BackgroundMusic.volume);
		}

	}
	// Use this for initialization
	void Start () {

		//判断当前实体游戏物是否激活
		if(!transform.parent.active)
		{
			//如果销毁掉了就无需进行下面的操作
			return;
		}

		// Replaces the inspector array with this object's TweenAlpha components in component
		// order; WaitTime needs at least two of them.
		m_TweenAlpha = gameObject.GetComponents<TweenAlpha>();

		StartCoroutine(WaitTime());
	}

	/** 等待协程 */
	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(m_WaitTime);

		Destroy(m_TweenAlpha[0]);
		m_TweenAlpha[1].enabled = true;
		m_WaitTime = 1.35f;
	}

	/**
	 * 加载方法
	 * */
	public void Load()
	{
		Destroy(transform.parent.gameObject);
	}
}
