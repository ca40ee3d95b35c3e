/*
 * Runs the daily login reward. Awake compares today's UTC day number with the day saved in
 * PlayerPrefs and updates a consecutive-login streak. It folds the streak into a 1–7 slot, places
 * the highlight and copies the bundled data files into persistent storage if they are absent.
 * Start then decides whether the panel shows, using EveryDayLoginIsReward, which holds the
 * unclaimed slot and which Reward clears to 0. Reward pays gold and runs a coin-drop coroutine
 * that re-enables the button and hides the panel. Start relies on everyNum, day and newLoginDay as
 * Awake left them.
 */
using UnityEngine;
using System.Collections;

public class EveryDayLogin : MonoBehaviour
{
    /// <summary>
    /// After Awake this is 0 when no new slot applies today, otherwise a slot from 1 to 7. The
    /// stored everyNum key keeps the unwrapped count.
    /// </summary>
    int everyNum;
    int newLoginDay;     //登录那天
    /// <summary>
    /// Whole UTC days since 1970, held as a double but always an integer value.
    /// </summary>
    double day;          //过了多少天。
    int secondsPerDay = 86400;

    /// <summary>
    /// 0 until the first launch has run initGame, then 1.
    /// </summary>
    int fristLogin;

    /// <summary>
    /// Seven highlight positions filled by CurPositionInit; slot n of the streak uses index n-1.
    /// </summary>
    public Vector2[] curPosition=new Vector2[7];
    private System.Collections.Generic.List<string> m_FileNames = new System.Collections.Generic.List<string>();

	public GameObject curGreen;
	public GameObject spriteGreen;
	public GameObject spriteYellow;
    /// <summary>
    /// When set, Awake clears fristLogin, so initGame resets saved progress on every launch.
    /// </summary>
    public bool m_InitTest;
    public GameObject m_EveryDayLoginPanel;
    public GameObject m_Reward;
    public Vector3 m_Pos;
    public GameObject m_Glod;
    public Transform m_Parent;
    public AudioSource m_AudioSource;

    void Awake() 
    {
        // GetInt returns 0 for a missing key, so these checks only turn missing or negative
        // balances into an explicit 0.
        int goldNum = PlayerPrefs.GetInt("goldNum");
        int heartNum = PlayerPrefs.GetInt("heartNum");
        if (goldNum <= 0)
        {
            PlayerPrefs.SetInt("goldNum", 0);
        }
        if (heartNum <= 0)
        {
            PlayerPrefs.SetInt("heartNum", 0);
        }
        UIEventListener.Get(m_Reward).onClick = Reward;
        // Checked before fristLogin is read, so the test reset takes effect in the same Awake.
        if (m_InitTest) { PlayerPrefs.SetInt("fristLogin", 0); }
        fristLogin = PlayerPrefs.GetInt("fristLogin");
        if (fristLogin == 0)
        {
            initGame();
            PlayerPrefs.SetInt("fristLogin", 1);
        }
        else
        {
            print(" 不是第一次，那就没事了 ");
        }
        // Read before the day comparison; a newLoginDay of 0 means no login day has been recorded
        // yet.
        everyNum = PlayerPrefs.GetInt("everyNum");
        newLoginDay = PlayerPrefs.GetInt("loginDay");
        CurPositionInit();
		// TotalSeconds is cast to int before the integer division by 86400, so the result is a
		// whole day count; 172,800 seconds gives day 2. The day changes at midnight UTC, not local
		// midnight.
		day = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds / secondsPerDay;                    
		// With no earlier day stored, this counts as day 1 of a streak and resets the newbie guide
		// flag that GUIPublicEvent.ShowSetting checks.
		if (newLoginDay == 0) {
			PlayerPrefs.SetInt ("loginDay", (int)day);
			PlayerPrefs.SetInt ("everyNum", 1); 
            everyNum = 1;
            PlayerPrefs.SetInt("IsOKNewbieGuide", 0);
        } else {
			// A login exactly one day later extends the streak and saves it; a stored 3 becomes 4.
			if ((day - newLoginDay)== 1) {                //下一天登录加1

				PlayerPrefs.SetInt ("everyNum", everyNum += 1); 
			} else  if(day == newLoginDay) {      //多次登录

				// A repeat login on the same day sets only the in-memory value to 0, so no new
				// slot is computed. Start later restores any unclaimed slot from
				// EveryDayLoginIsReward.
				everyNum = 0;
			}
            else if (day < newLoginDay)
            {
                // A clock earlier than the saved day also gives 0; Start then hides the panel.
                everyNum = 0;
            }
            else
            {
                // A gap of two days or more restarts the streak at 1 and marks slot 1 as
                // unclaimed.
                PlayerPrefs.SetInt("everyNum", 1);
                everyNum = 1;
                PlayerPrefs.SetInt("EveryDayLoginIsReward", 1);
            }
		}
		// The stored day is overwritten only after the comparison; the newLoginDay field keeps the
		// old value for Start.
		PlayerPrefs.SetInt ("loginDay", (int)day); 
		print ("  连续第 " + everyNum + " 天登录");
        // This wraps the streak into a seven-day cycle. Multiples of 7 map to slot 7 and other
        // values to the remainder, so 14 gives 7 and 15 gives 1. A 0 stays 0 and leaves the stored
        // reward flag untouched.
        if ((everyNum>0)&&(everyNum % 7) == 0)
        {
            everyNum= 7;
            PlayerPrefs.SetInt("EveryDayLoginIsReward", everyNum);
            Debug.Log("走这里了1值为:" + everyNum);
        }
        else
        {          
            everyNum = everyNum % 7;          
            Debug.Log("走这里了2值为:" + everyNum);
            if (everyNum!=0)
            {
                 PlayerPrefs.SetInt("EveryDayLoginIsReward", everyNum);
            }
        
        }

        // Slots 1 to 6 move the curGreen marker onto the slot; slot 7 shows spriteGreen instead; 0
        // hides both markers.
        if ((everyNum > 0) && (everyNum < 7))
        {
            print("  连续第 " + everyNum + " 天登录"); 
            curGreen.SetActive(true);
            spriteGreen.SetActive(false);
            spriteYellow.SetActive(true);
            curGreen.transform.localPosition = curPosition[everyNum - 1];

        }
        else if (everyNum == 7)
        {
            curGreen.SetActive(false);
            spriteGreen.SetActive(true);
            spriteYellow.SetActive(false);
        }
        else
        {
            curGreen.SetActive(false);
            spriteGreen.SetActive(false);
            spriteYellow.SetActive(true);
        }

        // The gameData.dat copy starts here; randomData.dat follows in Start, so gameData.dat is
        // always handled first.
        CreateGameData();

    }
    /// <summary>
    /// 游戏数据  首先读取文档数据  Data//Resources//MyFiles//gameData.dat  
    /// </summary>
    public void CreateGameData()
    {
        // This makes sure gameData.dat exists under persistentDataPath. On Android the bundled
        // copy sits inside the APK and can only be fetched through the jar URL with WWW, so the
        // copy happens asynchronously in ReadData. Elsewhere the file is read synchronously
        // through FileUtility.ReadFile(true), which decrypts, and only a non-empty result is
        // written back unencrypted.
        if (Application.platform == RuntimePlatform.Android)
        {
            m_Path = FileUtility.GetDataPersistentPath();
            System.IO.FileInfo file = new System.IO.FileInfo(m_Path + "/gameData.dat");
            if (!file.Exists)
            {
                Debug.Log("不存在文件:gameData.dat");
                string fileName = "gameData.dat";
                // m_Path is changed to the bundled file's URL before the coroutine starts.
                // StartCoroutine runs ReadData up to its first yield at once, so the WWW request
                // captures this value before CreateRadmonData reuses m_Path.
                m_Path = FileUtility.GetDataRawPath() + "/" + fileName;
                StartCoroutine(ReadData(fileName));
            }
        }
        else
        {
            m_Path = FileUtility.GetDataPersistentPath();
            System.IO.FileInfo file = new System.IO.FileInfo(m_Path + "/gameData.dat");
            if (!file.Exists)
            {
                Debug.Log("不存在文件:gameData.dat");
                // FileUtility builds both its read and write paths from the static s_FileName, so
                // the name must be set before each call.
                FileUtility.s_FileName = "gameData.dat";
                m_Json = FileUtility.ReadFile(true);
                if (m_Json != string.Empty)
                {
                    FileUtility.s_FileName = "gameData.dat";
                    FileUtility.CreateFileNoEncrypt(m_Json, true);
                }
            }
        }
    }
    /// <summary>
    /// 游戏数据  首先读取文档数据  Data//Resources//MyFiles//gameData.dat  
    /// </summary>
    public void CreateRadmonData()
    {
        // This follows the same steps as CreateGameData, but for randomData.dat, and is called
        // from Start.
        if (Application.platform == RuntimePlatform.Android)
        {
            m_Path = FileUtility.GetDataPersistentPath();
            System.IO.FileInfo file = new System.IO.FileInfo(m_Path + "/randomData.dat");
            if (!file.Exists)
            {
                Debug.Log("不存在文件:randomData.dat");
                string fileName = "randomData.dat";
                m_Path = FileUtility.GetDataRawPath() + "/" + fileName;
                StartCoroutine(ReadData(fileName));
            }
        }
        else
        {
            m_Path = FileUtility.GetDataPersistentPath();
            System.IO.FileInfo file = new System.IO.FileInfo(m_Path + "/randomData.dat");
            if (!file.Exists)
            {
                Debug.Log("不存在文件:randomData.dat");
                FileUtility.s_FileName = "randomData.dat";
                m_Json = FileUtility.ReadFile(true);
                if (m_Json != string.Empty)
                {
                    FileUtility.s_FileName = "randomData.dat";
                    FileUtility.CreateFileNoEncrypt(m_Json, true);
                }
            }
        }
    }
    public string m_Json = string.Empty;
    public string m_Path = string.Empty;
    /// <summary>
    /// This fetches the file at m_Path and, when the text is non-empty, writes it unencrypted to
    /// persistent storage under fileName.
    /// </summary>
    IEnumerator ReadData(string fileName)
    {
        WWW www = new WWW(m_Path);
        Debug.Log("路径ReadData：" + m_Path);
        yield return www;
        if (www.isDone)
        {
            Debug.Log("Text：" + www.text);
            m_Json = www.text;
            if (m_Json != string.Empty)
            {
                // The name is set again after the yield because the other data file's coroutine
                // may have changed the shared s_FileName in the meantime.
                FileUtility.s_FileName = fileName;
                FileUtility.CreateFileNoEncrypt(m_Json, true);
            }
        }
    }
    void Reward(GameObject go)
    {
        // Clearing the flag marks today's reward as claimed, so a later launch on the same day
        // hides the panel in Start.
        PlayerPrefs.SetInt("EveryDayLoginIsReward", 0);
        // The button stays disabled until ActiryGravity finishes, which blocks a second claim
        // while the animation runs.
        m_Reward.collider.enabled = false;
        m_Reward.GetComponent<UIButton>().UpdateColor(false, false);
        GameObject gold = Instantiate(m_Glod) as GameObject;
        gold.transform.parent = m_Parent;
        gold.transform.localPosition = m_Pos;
        gold.transform.localScale = new Vector3(1024, 1024, 1024);
        StartCoroutine(ActiryGravity(gold));
        // The payout depends on the wrapped slot. Slot 4 adds 900 gold, slot 7 adds 2100 gold and
        // one heart, and 0 pays nothing.
        switch (everyNum)
        {
            case 0:
                break;
            case 1:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 100);
                break;
            case 2:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 300);
                break;
            case 3:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 500);
                break;
            case 4:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 900);
                break;
            case 5:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 1400);
                break;
            case 6:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 1800);
                break;
            case 7:
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 2100);
                PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") + 1);  
                break;
            default:
                break;
        }

    }
    IEnumerator ActiryGravity(GameObject go)
    {
        // This expects a SetingControl in the scene; its m_Sound value decides whether the coin
        // sounds play.
        SetingControl sc = GameObject.FindObjectOfType<SetingControl>();
        // Ten sound copies are spawned 0.04 s apart. Each gets AudioSouceSelfDestory, and each
        // plays only when the sound setting exceeds 0.1.
        for(int i=0; i<10; i++)
        {
            AudioSource sources = Instantiate(m_AudioSource) as AudioSource;
			sources.gameObject.AddComponent<AudioSouceSelfDestory>();
            yield return new WaitForSeconds(0.04f);
            if (sc.m_Sound.value>0.1f)
            {
                sources.Play();
            }            
        }
        // Turning on gravity lets each child coin fall, so each coin needs a Rigidbody. About 0.6
        // s later the whole instance is destroyed, roughly one second after the claim.
        foreach (Transform coin in go.transform)
        {
            coin.rigidbody.useGravity = true;
        }
        yield return new WaitForSeconds(0.6f);
        Destroy(go);

        // The button comes back only after the animation, and then the panel closes.
        m_Reward.collider.enabled = true;
        m_Reward.GetComponent<UIButton>().UpdateColor(true, true);
        Hide();
    }
    void Start()
    {
        CreateRadmonData();
        // A positive everyNum means Awake found a new slot today.
        if (everyNum > 0)
        {
            m_EveryDayLoginPanel.SetActive(true);
            Debug.Log("正常登陆隔天");
        }
        else
        {
            // On a same-day relaunch, EveryDayLoginIsReward still holds the unclaimed slot number,
            // or 0 once Reward has run.
            if (day == newLoginDay)
            {
                int value = PlayerPrefs.GetInt("EveryDayLoginIsReward");
                Debug.Log("值：" + value);
                if (value == 0)
                {
                    m_EveryDayLoginPanel.SetActive(false);
                }
                else
                {
                    // Restoring everyNum makes Reward pay for the slot that was left unclaimed.
                    everyNum = value;
                    curGreen.SetActive(true);
                    curGreen.transform.localPosition = curPosition[value - 1];
                    if (value == 7)
                    {
                        spriteGreen.SetActive(true);
                        curGreen.SetActive(false);
                        spriteYellow.SetActive(false);
                    }                   
                    m_EveryDayLoginPanel.SetActive(true);
                }

            }
            else
            {
                // This branch is reached when the clock is earlier than the last saved day.
                m_EveryDayLoginPanel.SetActive(false);
            }
            Debug.Log("不正常正常登陆");
        }
    }

    public void Hide()
    {
        m_EveryDayLoginPanel.SetActive(false);
    }

    /// <summary>
    /// 初始化游戏
    /// </summary>
    void initGame()
    {
        // First-launch defaults are 2000 gold, 10 hearts, no purchases and level 1. Sound and
        // music are set to 0.5 only when already at least 0.1, so a lower stored value stays,
        // including 0 for an unset key.
        print("****************初始化游戏");
        PlayerPrefs.SetInt("BuyBig", 0);
        PlayerPrefs.SetInt("BuyIce", 0);
        PlayerPrefs.SetInt("BuyFire", 0);
        PlayerPrefs.SetInt("BuyLighting", 0);
        PlayerPrefs.SetInt("Bullet", 0);
        PlayerPrefs.SetInt("goldNum", 2000);
        PlayerPrefs.SetInt("heartNum", 10);
        float sound = PlayerPrefs.GetFloat("sound");
        float musci = PlayerPrefs.GetFloat("musci");
        if (sound >= 0.1f)
        {
            PlayerPrefs.SetFloat("sound", 0.5f);
        }
        if (musci >= 0.1f)
        {
            PlayerPrefs.SetFloat("musci", 0.5f);
        }
        PlayerPrefs.SetInt("playLv", 1);
       

    }
    private void CurPositionInit()
    {
        // These are the local positions of the seven day slots, from index 0 for day 1 to index 6
        // for day 7. Day 7 is shown by spriteGreen rather than curGreen.
        curPosition[0].x = -404;
        curPosition[0].y = 297;
        curPosition[1].x = -0;
        curPosition[1].y = 297;
        curPosition[2].x = 387;
        curPosition[2].y = 297;
        curPosition[3].x = -410;
        curPosition[3].y = -68;
        curPosition[4].x = 2;
        curPosition[4].y = -60;
        curPosition[5].x = 393;
        curPosition[5].y = -62;
        curPosition[6].x = -272;
        curPosition[6].y = 305;
    }
}
