/*
 * Builds the end-of-run results screen. Start turns StateMain's raw coin count and score into
 * final values boosted by player level and an optional gold or score item. It adds the gold to the
 * saved total, writes the texts, and picks the record panel or the normal panel by comparing
 * against the saved "high" score. Three coroutines then count the displayed numbers upward through
 * the shared SwitchNumberAdd until they reach their targets, or until a click on the mask stops
 * them and shows the final values. The buttons load scene 1 to replay or scene 0 to return,
 * setting flags that the launch screen reads.
 */
using UnityEngine;
using System.Collections;

/**************************************************
 * ClassName: GameOver
 * Discription:游戏结束结算界面脚本
 * ************************************************/
public class GameOver : MonoBehaviour
{

	/** 精英见参数 */
	public UILabel[] m_JBJCS;


	/** 达芬见参数 */
	public UILabel[] m_DFJCS;

	//当前得分
	public UILabel curScore;
	//当前金币
	public UILabel curGold;
	//走多少米
	public UILabel curDis;
	//最高分
	public UILabel highSc;
	//再来一次
	public GameObject btnAgain;
	//返回主界面
	public GameObject btnMain;

	//变换对象当前显示的得分
	public int m_CurScore;
	//变换对象当前显示的距离
	public int m_CurDis;
	//变换对象当前显示的金币
	public int m_CurGold;

	//创新纪录对象
	public UILabel m_RecordBreakScore;
	//创新纪录对象
	public UILabel m_RecordBreakGold;
	//创新纪录对象
	//公里数
	public UILabel m_RecordBreakDis;

	//刷新纪录奖励页面
	public GameObject m_RecordBreakingPanel;
	//小游戏结算界面
	public GameObject m_GameBalancePanel;
	//返回菜单按钮集合
	public GameObject m_AgainButton;
	//重新游戏按钮集合
	public GameObject m_MainButton;
	//结算界面遮罩
	public GameObject m_Marsk;

	public float m_SoundValue;

	public AudioSource gold;

	//音效换声
	void Start()
	{	

		m_SoundValue = PlayerPrefs.GetFloat("sound");
		//获取金币数字
		int goldNum = PlayerPrefs.GetInt("goldNum");

		int heartNum = PlayerPrefs.GetInt("heartNum");

		//防修改
		if(goldNum <= 0)
		{
			// Zero or negative stored totals are reset to exactly 0 before this run's gold is
			// added below.
			PlayerPrefs.SetInt("goldNum",0);
		}
		if(heartNum <= 0 )
		{
			PlayerPrefs.SetInt("heartNum",0);
		}
		//为重新游戏,返回主界面灯按钮绑定事件
		UIEventListener.Get(m_AgainButton).onClick =
			UIEventListener.Get(btnAgain).onClick = GOAgain;
		UIEventListener.Get(m_MainButton).onClick =
			UIEventListener.Get(btnMain).onClick = GOMain;
		//为结算界面绑定点击隐藏遮罩事件
		UIEventListener.Get(m_Marsk).onClick = HideMarsk;

		//赋值初阶[ 精英见 ][ 达芬见 ] 等阶数
		int lv = PlayerPrefs.GetInt("playLv");
		// Fills the first two labels of each array, so each array needs at least two entries.
		for(int i=0;i<2;i++)
		{
			m_JBJCS[i].text = lv + string.Empty;
			m_DFJCS[i].text = lv + string.Empty;

		}

		//启动游戏道具提升作用
		float addScore = StateMain.myRP != null && StateMain.myRP.itemType == "score" ? StateMain.myRP.value : 0;
		// An item adds its value as a percentage: itemType "gold" boosts gold, "score" boosts
		// score, and any other type or a null myRP adds nothing.
		float addGlod = StateMain.myRP != null && StateMain.myRP.itemType == "gold" ? StateMain.myRP.value : 0;

		//由初级跑道进阶后的系数加成分数 根据等级来加
		int playerLv = PlayerPrefs.GetInt("playLv");
		print(" StateMain.CoinNum: " + StateMain.CoinNum);
		// Final gold = CoinNum × (1 + level × 0.01 + goldBonus / 100), truncated. For example, 200
		// coins at level 5 with a gold item of 10 give 200 × 1.15 = 230. The score uses the same
		// formula with OnGameScore and the score bonus.
		print(" playerLv : " + playerLv );
		//** calc The current details of Gold */
		StateMain.CurGold = (int)(StateMain.CoinNum * (1 + playerLv * 0.01f + addGlod / 100));

		//** calc The current details of score */
		StateMain.CurScore = (int)(StateMain.OnGameScore * (1 + playerLv * 0.01f + addScore / 100));

		print("当前结算金币: " + StateMain.CurGold);

		//修改本地的数据
		PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + StateMain.CurGold);

		//启动所有的协程
		StartCoroutine(GoldNumberAnim());
		// StartCoroutine runs each coroutine up to its first yield at once, so each has already
		// taken one counting step here.
		StartCoroutine(ScoreNumberAnim());
		StartCoroutine(DisNumberAnim());

		print(" StateMain.CurGold : " + StateMain.CurGold);
		//游戏结算展示界面
		string strScore = StateMain.CurScore.ToString();
		string strGold = StateMain.CurGold.ToString();
		string strDis = ((int)StateMain.GameM).ToString();
		// These final texts stay visible only until the coroutines' next step overwrites them with
		// the counting values.
		curScore.text = strScore;
		curGold.text = strGold;
		curDis.text = strDis;

		//游戏纪录创新界面
		m_RecordBreakScore.text = strScore;
		m_RecordBreakGold.text = strGold;
		m_RecordBreakDis.text = strDis;


		//判断玩家是否刷新了游戏纪录
		int hight = PlayerPrefs.GetInt("high");

		Debug.Log("最高纪录：" + hight);
		// A tie counts as a new record; only a strictly higher stored value shows the normal
		// panel.
		if (hight > StateMain.CurScore)
		{
			highSc.text = hight.ToString();
			//刷新界面为
			m_RecordBreakingPanel.SetActive(false);
			m_GameBalancePanel.SetActive(true);
		}
		else
		{
			m_GameBalancePanel.SetActive(false);
			m_RecordBreakingPanel.SetActive(true);

			highSc.text = StateMain.CurScore.ToString();
			// The new record is saved at once, before the animation, so
			// GameCenterControl.UploadScore reads it on its next click.
			PlayerPrefs.SetInt("high",StateMain.CurScore);
		}
		//方法执行到此后就显示当前玩家刷新记录界面  和  小游戏结算界面

	}

	//点击遮罩时隐藏界面并直接显示最终数值
	void HideMarsk(GameObject go)
	{
		// Hides the mask's parent object rather than only the mask itself.
		go.transform.parent.gameObject.SetActive(false);
		//停止所有数值增长协程
		StopAllCoroutines();
		//在关闭页面后应该立刻把界面显示为大数值
		//游戏结算展示界面
		string strScore = StateMain.CurScore.ToString();
		string strGold = StateMain.CurGold.ToString();
		string strDis = ((int)StateMain.GameM).ToString();
		curScore.text = strScore;
		curGold.text = strGold;
		curDis.text = strDis;

		//游戏纪录创新界面
		m_RecordBreakScore.text = strScore;
		m_RecordBreakGold.text = strGold;
		m_RecordBreakDis.text = strDis;
	}

	/********************** 自增长协程系列 */
	/** 金币自增长协程 */
	IEnumerator GoldNumberAnim()
	{
		while(m_IsOkGold)
		{
			// Each call advances score, gold and distance together. While all three loops run,
			// every counter therefore moves once for each loop's step.
			SwitchNumberAdd();
			curGold.text = m_CurGold.ToString();
			m_RecordBreakGold.text = m_CurGold.ToString();
			if(m_CurGold >= StateMain.CurGold)
			{
				m_IsOkGold = false;
			}

			//等待临时时间间隔
			yield return new WaitForSeconds(m_WaitTime);
		}
	}

	/** 分数自增长协程 */
	IEnumerator ScoreNumberAnim()
	{

		while(m_IsOkScore)
		{
			// The coin sound plays only while gold is still counting and only when the displayed
			// gold is a multiple of 7.
			if(m_IsOkGold && m_CurGold % 7 == 0)
			{
				playGoldAudio();
			}

			SwitchNumberAdd();
			curScore.text = m_CurScore.ToString();
			m_RecordBreakScore.text = m_CurScore.ToString();

			if(m_CurScore >= StateMain.CurScore)
			{
				// Hiding the mask when the score finishes removes the click target that skips the
				// animation.
				m_Marsk.SetActive(false);
				m_IsOkScore = false;
			}
			//等待临时时间间隔
			yield return new WaitForSeconds(m_WaitTime);
		}
		Debug.Log("ScoreNumberAnim");
	}

	/** 距离自增长协程 */
	IEnumerator DisNumberAnim()
	{
		while(m_IsOkDis)
		{
			SwitchNumberAdd();
			curDis.text = m_CurDis.ToString();
			m_RecordBreakDis.text = m_CurDis.ToString();

			if(m_CurDis >= StateMain.GameM)
			{
				m_IsOkDis = false;
			}
			//等待临时时间间隔
			yield return new WaitForSeconds(m_WaitTime);
		}
		Debug.Log("DisNumberAnim");
	}
	/** 数值变换增量 */
	void SwitchNumberAdd()
	{
		//当分数很大时就加速增长
		if(StateMain.CurScore > 10 * 10000) //大于10万分
		{
			// The step size depends only on the final score: above 100000 every counter steps by
			// 1234, above 10000 by 123, and otherwise by 12.
			m_CurScore += 1234;
			m_CurGold += 1234;
			m_CurDis += 1234;
		}
		else if(StateMain.CurScore > 10000)
		{
			//当得分大于一万时快速增长
			m_CurScore += 123;
			m_CurGold += 123;
			m_CurDis += 123;
		}
		else if(StateMain.CurScore > 1000)
		{
			m_CurScore += 12;
			m_CurGold += 12;
			m_CurDis += 12;

		}
		else  //正常增长幅度
		{
			m_CurScore += 12;
			m_CurGold += 12;
			m_CurDis += 12;
		}

		//防溢出
		if(m_CurScore > StateMain.CurScore)
		{
			// Clamping stops a counter from overshooting its target. For a score target of 50,
			// steps of 12 reach 48, then 50 instead of 60.
			m_CurScore = StateMain.CurScore;
		}
		if(m_CurGold > StateMain.CurGold)
		{
			m_CurGold = StateMain.CurGold;
		}
		if(m_CurDis > StateMain.GameM)
		{
			m_CurDis = (int)StateMain.GameM;
		}
	}
	/** 自增长协程定义区间变量 */
	public float m_WaitTime = 0.01f;

	/// <summary>
	/// Each flag keeps its coroutine looping and is cleared when that counter reaches its target.
	/// </summary>
	public bool m_IsOkGold = true;
	public bool m_IsOkScore = true;
	public bool m_IsOkDis = true;

	public void GOAgain(GameObject btn)
	{
		//判断要跳转到的关卡是否为引导关卡  如果是则直接进入
		if (btn.name == "ScroeReStartButton")
		{
			// Only the button named "ScroeReStartButton" checks this. When the saved guide value
			// is 7, it sets GameOver and PoJiLu and loads scene 0 instead of replaying scene 1.
			int isOKGuild = PlayerPrefs.GetInt("IsOKNewbieGuide");
			if (isOKGuild != 7)
			{
				Application.LoadLevel(1);
			}
			else {
				PlayerPrefs.SetInt("GameOver", 1);
				PlayerPrefs.SetInt("PoJiLu", 1);
				Application.LoadLevel(0);
			}
		}
		else
		{
			Application.LoadLevel(1);
		}

	}
	public void GOShare(GameObject btn)
	{

	}
	public void GOMain(GameObject btn)
	{
		// "GameOver" = 1 makes GameLogoFade skip the logo and restore the audio settings when
		// scene 0 loads.
		PlayerPrefs.SetInt("GameOver",1);
		Application.LoadLevel(0);
	}
	////new added 
	public void GOAgain()
	{
		Application.LoadLevel(1);
	}
	public void GOShare()
	{


	}
	public void GOMain()
	{
		PlayerPrefs.SetInt("GameOver",1);
		Application.LoadLevel(0);
	}
	private void playGoldAudio()
	{

		// Each call clones the gold AudioSource and plays it at the volume saved under "sound".
		AudioSource goldSound = Instantiate(gold) as AudioSource;
		goldSound.volume = m_SoundValue;
		goldSound.Play();
	}
}
