/*
 * Runs a step-by-step new-player tutorial across the "Main", "Game" and "GameOver" scenes, saving
 * progress as an integer under the PlayerPrefs key "IsOKNewbieGuide" (1–6 are steps, 7 means
 * finished). Start turns the saved value and the pause counter into a NewbieGuideState. Update
 * re-reads the saved value every frame and, while it is not 7, re-applies the current state's
 * masks, greyed sprites, disabled buttons and finger position, then writes that step's number
 * back. Button handlers, timers and PigShoot's hit code move the state forward.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class NewbieGuideData
{
	public GameObject m_Mask;//遮罩物
	public UISprite[] m_Sprites;//不变灰色图片列表
	public UIButton[] m_Button;//按钮列表
}

public class NewbieGuide : MonoBehaviour {
	public List<NewbieGuideData> m_MaskList = new List<NewbieGuideData>();//默认
	public NewbieGuideState m_NewbieGuideState;//引导状态
	/// <summary>
	/// Copy of the saved "IsOKNewbieGuide" value. Besides 1–7, the code also writes 18 and 19 and
	/// checks for 10 and 11.
	/// </summary>
	public int m_IsOKNewbieGuide;//引导状态
	public GameObject m_Finger;//手指
	public GameObject m_KillMonster;//消灭怪物提示画面
	public UISprite[] m_PulicSprite;//游戏中公用的图片
	public UIButton[] m_PulicButton;//游戏中公用的按钮
	public UILabel m_Message;//游戏中公用的
	private GameControl m_GC;
	private PlayerDeath m_PD;
	private MapControl m_MC;
	public GameObject m_GameMask;
	public bool m_Test;
	public UILabel[] m_UILabel1;
	public int m_OnApplicationPauseMain;
	/// <summary>
	/// Each counter starts at 0 on every new instance, and both write the same key, so the saved
	/// value is whichever scene's counter was last incremented.
	/// </summary>
	private int m_MainPauseCount;
	private int m_GamePauseCount;
	public GameObject m_RedPoint;//红点提示
	public GameObject m_EveryDayPanel;//每日签到
	public GameObject m_Mask2;
	void OnApplicationPause(){
		if(Application.loadedLevelName == "Main"){
			m_MainPauseCount++;
			PlayerPrefs.SetInt("OnApplicationPause",m_MainPauseCount);
			Debug.Log ("退出了游戏:================="+m_MainPauseCount);
		}
		if(Application.loadedLevelName == "Game"){
			m_GamePauseCount++;
			PlayerPrefs.SetInt("OnApplicationPause",m_GamePauseCount);
			Debug.Log ("退出了游戏:================="+m_GamePauseCount);
		}
	}
	void Start () {
		m_GC = FindObjectOfType(typeof(GameControl)) as GameControl;
		m_PD = FindObjectOfType(typeof(PlayerDeath)) as PlayerDeath;
		m_MC = FindObjectOfType(typeof(MapControl)) as MapControl;
		if(Application.loadedLevelName == "Game"){
			m_KillMonster.transform.localPosition = new Vector2(-814, 9517);
		}
		m_OnApplicationPauseMain = PlayerPrefs.GetInt("OnApplicationPause");
		m_IsOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		// Only after at least two pauses is an unfinished step resumed. For example, a saved 2 in
		// Main gives BuyProp, but a saved 4 in Main gives None, because Main only maps 1–3 and
		// Game only maps 4–6.
		if(m_OnApplicationPauseMain>= 2){
			Debug.Log ("m_OnApplicationPauseMain >= 2 m_IsOKNewbieGuide============"+m_IsOKNewbieGuide);
			if(Application.loadedLevelName=="Main"){
				switch(m_IsOKNewbieGuide)
				{
				case 1:
					m_NewbieGuideState = NewbieGuideState.Start;
					break;
				case 2:
					m_NewbieGuideState = NewbieGuideState.BuyProp;
					break;
				case 3:
					m_NewbieGuideState = NewbieGuideState.StartGame;
					break;
				default:
					m_NewbieGuideState = NewbieGuideState.None;
					break;
				}
			}
			else{
				switch(m_IsOKNewbieGuide)
				{
				case 4:
					m_NewbieGuideState = NewbieGuideState.Gameing;
					break;
				case 5:
					m_NewbieGuideState = NewbieGuideState.MonstersAppear;
					break;
				case 6:
					m_NewbieGuideState = NewbieGuideState.SkillFull;
					break;
				default:
					m_NewbieGuideState = NewbieGuideState.None;
					break;
				}
			}
		}
		else if(m_IsOKNewbieGuide != 7){
			Debug.Log ("m_IsOKNewbieGuide !==== 7=============="+m_IsOKNewbieGuide);
			if(Application.loadedLevelName=="Game"){
				m_NewbieGuideState = NewbieGuideState.Gameing;
			}
			if(Application.loadedLevelName=="GameOver"){
				m_NewbieGuideState = NewbieGuideState.GameOverBackMain;
			}
		}
		else{
			Debug.Log ("m_IsOKNewbieGuide else===="+m_IsOKNewbieGuide);
			m_Finger.SetActive(false);
			if(Application.loadedLevelName=="Game"){
				m_KillMonster.SetActive(false);
			}
			m_NewbieGuideState = NewbieGuideState.None;
			// The red point appears only on the first load after the tutorial is finished.
			// "IsShowOKRedPoint" is set to 1 then, so later loads hide it.
			if(m_RedPoint)//如果红点在场景中存在，引导结束的时候显示
			{
				int isShowRedPoint = PlayerPrefs.GetInt("IsShowOKRedPoint");
				if(isShowRedPoint == 1)
					m_RedPoint.SetActive(false);
				else
				{
					PlayerPrefs.SetInt("IsShowOKRedPoint", 1);
					m_RedPoint.SetActive(true);
				}
			}
			Debug.Log("完成新手引导显示红点");
		}
		//设置测试==============================================================================
		if(m_Test)
		{
			PlayerPrefs.SetInt("IsShowOKRedPoint", 0);
			PlayerPrefs.SetInt("IsOKNewbieGuide", 0);
		}
	}
	public void HideRedPoint()
	{
		m_RedPoint.SetActive(false);
	}

	void Update () {
		// Reading the value every frame lets writes from other methods, such as
		// GameOverBackMainOnClick and lastNextKO, change what this frame does.
		m_IsOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		if(m_IsOKNewbieGuide==7){
			if(m_Mask2){
				if(m_Mask2.activeSelf){
					m_Mask2.SetActive(false);
				}
			}
		}
		if(m_IsOKNewbieGuide != 7)
		{
			switch(m_NewbieGuideState)
			{
			case NewbieGuideState.Start:
				m_Finger.transform.localPosition = new Vector2(221, -590);
				if(m_EveryDayPanel != null)
				{
					if(m_EveryDayPanel.activeSelf)
					{
						m_Finger.SetActive(false);
					}
					else
					{
						m_Finger.SetActive(true);
					}
				}
				// This case runs every frame while the state is Start, so the buttons are disabled
				// again on each pass, and the finger follows the daily panel's visibility.
				for(int i = 0; i <m_MaskList[0].m_Button.Length;i++)
				{
					m_MaskList[0].m_Button[i].enabled = false;
					m_MaskList[0].m_Button[i].UpdateColor(true,true);
				}
				PlayerPrefs.SetInt("IsOKNewbieGuide", 1);
				break;
			case NewbieGuideState.BuyProp:
				m_MaskList[0].m_Mask.SetActive(false);
				m_MaskList[1].m_Mask.SetActive(true);
				for(int i = 0; i <m_PulicSprite.Length;i++)
				{
					m_PulicSprite[i].color = Color.grey;
				}
				for(int i = 0; i <m_PulicButton.Length;i++)
				{
					m_PulicButton[i].enabled = false;
					m_PulicButton[i].UpdateColor(false,false);
				}
				for(int i = 0; i <m_MaskList[1].m_Sprites.Length;i++)
				{
					m_MaskList[1].m_Sprites[i].color = Color.grey;
				}
				for(int i = 0; i <m_MaskList[1].m_Button.Length;i++)
				{
					// Every step-1 button except "BuyButton" is disabled, which leaves it the only
					// one that can be pressed.
					if(m_MaskList[1].m_Button[i].name == "BuyButton")
						continue;
					m_MaskList[1].m_Button[i].enabled = false;
					m_MaskList[1].m_Button[i].UpdateColor(false,false);
				}
				for(int i = 0; i <m_UILabel1.Length;i++)
				{
					m_UILabel1[i].color = Color.grey;
				}
				m_Finger.transform.localPosition = new Vector2(468, -249);
				PlayerPrefs.SetInt("IsOKNewbieGuide", 2);
				break;
			case NewbieGuideState.StartGame:
				for(int i = 0; i <m_PulicSprite.Length;i++)
				{
					m_PulicSprite[i].color = Color.white;
				}
				for(int i = 0; i <m_UILabel1.Length;i++)
				{
					m_UILabel1[i].color = Color.white;
				}
				m_MaskList[1].m_Mask.SetActive(false);
				m_MaskList[2].m_Mask.SetActive(true);
				for(int i = 0; i <m_MaskList[1].m_Button.Length;i++)
				{
					// Of the buttons BuyProp disabled, only "StartGameGo" is turned back on.
					if(m_MaskList[1].m_Button[i].name == "StartGameGo")
					{
						m_MaskList[1].m_Button[i].enabled = true;
						m_MaskList[1].m_Button[i].UpdateColor(true,true);
					}
				}
				m_Finger.transform.localPosition = new Vector2(259, -935);
				PlayerPrefs.SetInt("IsOKNewbieGuide", 3);
				break;
			case NewbieGuideState.Gameing:
				for(int i = 0; i <m_PulicButton.Length;i++)
				{
					if(m_PulicButton[i].name == "PauseButton")
						{
						m_PulicButton[i].gameObject.collider.enabled = false;
						m_PulicButton[i].transform.GetChild(0).GetComponent<UISprite>().color = Color.grey;
						}
				}
				if(m_Message != null)
				{
					m_Message.text = string.Empty;
					// When StateMain.GameM reaches 70, the state moves on and OnGame is cleared,
					// which also stops PigShoot projectiles from moving.
					if(StateMain.GameM >= 70)
					{
						m_NewbieGuideState = NewbieGuideState.MonstersAppear;
						StateMain.OnGame = false;
					}
					// A saved 10 or 11 is left alone; any other value becomes 4.
					if(PlayerPrefs.GetInt("IsOKNewbieGuide") != 10 && PlayerPrefs.GetInt("IsOKNewbieGuide") != 11)
					PlayerPrefs.SetInt("IsOKNewbieGuide", 4);
				}
				break;
			case NewbieGuideState.MonstersAppear:
				// The check is strictly greater than 70, so at exactly 70 the state has already
				// moved on but nothing is shown yet.
				if(StateMain.GameM > 70)
				{
					m_Finger.transform.localPosition = new Vector2(-529, 1284);
					m_KillMonster.GetComponent<UISprite>().spriteName = "d";
					m_KillMonster.SetActive(true);
					m_KillMonster.transform.localPosition = new Vector2(-548,1417);
					m_Message.text = string.Empty;
					m_Finger.SetActive(true);
					// A click fires a shot through MapControl. Saving 5 lets PigShoot's first
					// enemy hit switch this component to SkillFull.
					if(Input.GetMouseButtonDown(0))
					{
						m_MC.ICanShoot();
						m_MC.ShootProject();
						m_Finger.SetActive(true);
					}
					PlayerPrefs.SetInt("IsOKNewbieGuide", 5);
				}
				break;
			// The skill bar is filled and 6 is saved, which is the value SkillOnClick requires to
			// finish the tutorial.
			case NewbieGuideState.SkillFull:
				m_GameMask.SetActive(true);
				m_GC.SkillBar.fillAmount = 1f;
				m_Finger.transform.localPosition = new Vector2(-133, 124);
				m_KillMonster.GetComponent<UISprite>().spriteName = "j";
				m_KillMonster.SetActive(true);
				m_KillMonster.transform.localPosition = new Vector2(-548,424);
				m_GC.skillNum.text = "100%";
				StateMain.RushCan = true;
				m_Message.text = string.Empty;
				StateMain.OnGame = false;
				PlayerPrefs.SetInt("IsOKNewbieGuide", 6);
				break;
			// Saving 7 makes Update skip the whole switch from the next frame on, so this cleanup
			// runs only once.
			case NewbieGuideState.GameOver:
				for(int i = 0; i <m_PulicButton.Length;i++)
				{
					if(m_PulicButton[i].name == "PauseButton")
					{
						m_PulicButton[i].gameObject.collider.enabled = true;
						m_PulicButton[i].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
					}
				}
				m_GameMask.SetActive(false);
				m_Finger.SetActive(false);
				m_KillMonster.SetActive(false);
				m_Message.text = string.Empty;
				PlayerPrefs.SetInt("IsOKNewbieGuide", 7);
				Debug.Log("gameOver------------------------------");
				break;
			case NewbieGuideState.GameOverBackMain:
				if(Application.loadedLevelName == "GameOver")
				{
					m_GameMask.SetActive(true);
					m_Finger.SetActive(true);
				}
				break;
			}
		}

	}

	/**下面为游戏界面特有逻辑**/
	public void lastNext(){
		m_KillMonster.GetComponent<UISprite>().spriteName = "w";
		m_KillMonster.transform.localPosition = new Vector2(-548,1424);
		m_KillMonster.SetActive(true);
		Invoke("lastNextKO",2.5f);
	}
	public void lastNextKO(){
		PlayerPrefs.SetInt("IsOKNewbieGuide", 19);
		m_KillMonster.SetActive(false);
	}
	/// <summary>
	/// The three click handlers only change the in-memory state; the matching step number is saved
	/// by Update on its next frame. They do nothing once 7 is saved.
	/// </summary>
	public void StartOnClick()
	{
		int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		if(isOKNewbieGuide != 7)
		{
			Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
			m_NewbieGuideState = NewbieGuideState.BuyProp;
		}
	}
	public void BuyPropOnClick()
	{
		int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		if(isOKNewbieGuide != 7)
		{
			Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
			m_NewbieGuideState = NewbieGuideState.StartGame;
		}
	}
	public void StartGameOnClick()
	{
		int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		if(isOKNewbieGuide != 7)
		{
			Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
			m_NewbieGuideState = NewbieGuideState.Gameing;
		}
	}
	public void SkillOnClick()
	{
		int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		// Returns early only when the game is paused and the tutorial is finished. At step 6 a
		// click resumes play and moves to GameOver, whose Update case saves 7.
		if(StateMain.OnGame == false && isOKNewbieGuide >= 7)
			return;
		Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
		if(isOKNewbieGuide == 6)
		{
			Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
			m_Message.text = string.Empty;
			// Clears the message again one second later.
			Invoke("TextReset",1f);
			StateMain.RushCan= true;
			StateMain.OnGame = true;
			m_NewbieGuideState = NewbieGuideState.GameOver;
		}
	}
	void TextReset(){
		m_Message.text = string.Empty;
	}
	public void GameOverBackMainOnClick()
	{
		m_GameMask.SetActive(false);
		m_Finger.SetActive(false);
		m_KillMonster.SetActive(false);
		// Saves 18 rather than 7, so Update's switch keeps running on the current state
		// afterwards.
		PlayerPrefs.SetInt("IsOKNewbieGuide", 18);
		int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
		Debug.Log ("引导状态："+m_NewbieGuideState+"===="+isOKNewbieGuide);
	}
}
