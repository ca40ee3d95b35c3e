/*
 * Runs the in-game pause screen, with the pause button, both panels and the continue button all
 * routed to GamePause, which pauses play on one call and resumes it on the next through a
 * three-second countdown. Pause state is held in the shared StateMain.OnGame flag and the local
 * gamePause flag, and the background AudioSource is stopped and restarted with it. The music and
 * sound toggles store 0 or 1 under the PlayerPrefs keys "musci" and "sound", and Update redraws
 * their off sprites from those keys.
 */
using UnityEngine;
using System.Collections;

public class PlayersOperation : MonoBehaviour {
    public GameObject BtnPause;

    /// <summary>
    /// True from the pause until the resume countdown ends; decides whether GamePause pauses or
    /// resumes.
    /// </summary>
    private bool gamePause = false;
    private UIButton m_Button;

    //暂停界面
    public GameObject PausePanel;
    public GameObject RevivePanel;


   //暂停界面的按钮
    public GameObject goOnButton;
    public GameObject mainPanelButton;
    public GameObject reGameButton;

    //音乐控制
    public GameObject m_MusicButton;
    public UISprite m_MusicBg;
    //声音控制
    public GameObject m_SoundButton;
    public UISprite m_SoundBg;

    //暂停倒计时
    public UILabel m_GamePauseTime;





    public AudioControl AC;//声音控制
    void Start()
    {
        // Every clicked object shares one toggle handler, so what happens depends on gamePause,
        // not on which object was tapped.
        UIEventListener.Get(goOnButton).onClick = GamePause;
        UIEventListener.Get(BtnPause).onClick = GamePause;
        UIEventListener.Get(reGameButton).onClick = ReGame;
        UIEventListener.Get(mainPanelButton).onClick = MainP;
        //监听音乐按键状态
        UIEventListener.Get(m_MusicButton).onClick += MusicSetEvent;
        //监听音效按键状态
        UIEventListener.Get(m_SoundButton).onClick += SoundSetEvent;

        PausePanel.SetActive(false);
        RevivePanel.SetActive(false);
        UIEventListener.Get(PausePanel).onClick = GamePause;
        UIEventListener.Get(RevivePanel).onClick = GamePause;

        // Nothing in this class pauses through the time scale; resetting it to 1 keeps each
        // WaitForSeconds step of the countdown, which uses scaled time, at one real second.
        Time.timeScale = 1;

    }
    void Update()
    {
        // Polled every tenth frame; a missing key reads as 0, so with nothing saved both toggles
        // show their off sprite.
        if (Time.frameCount % 10 == 0)
        {
            float music = PlayerPrefs.GetFloat("musci");
            float sound = PlayerPrefs.GetFloat("sound");
            if (music <= 0)
            {
                m_MusicBg.alpha = 1;
                m_MusicBg.active = true;
            }
            else
            {
                m_MusicBg.alpha = 0;
                m_MusicBg.active = false;
            }
            if (sound <= 0)
            {
                m_SoundBg.alpha = 1;
                m_SoundBg.active = true;
            }
            else
            {
                m_SoundBg.alpha = 0;
                m_SoundBg.active = false;
            }

        }
    }
    //监听音效按键修改音效值
    void SoundSetEvent(GameObject go)
    {

        Debug.Log("设置音效");
        // The new value is the sprite's current alpha: off sprite showing (alpha 1) gives 1 and
        // turns sound on, hidden (alpha 0) gives 0 and turns it off; Update then flips the sprite.
        AudioControl ac = GameObject.Find("Audios").GetComponent<AudioControl>();
        ac.SetSoundValue(m_SoundBg.alpha);
        PlayerPrefs.SetFloat("sound", m_SoundBg.alpha);

     
        
    }

    //监听音乐按键修改音乐值
    void MusicSetEvent(GameObject go)
    {

        Debug.Log("设置音乐");
        AudioControl ac = GameObject.Find("Audios").GetComponent<AudioControl>();
        ac.SetMusicValue(m_MusicBg.alpha);
        PlayerPrefs.SetFloat("musci", m_MusicBg.alpha);
        
    }

    //点击暂停界面消失
    void gamePauseDismis()
    {
        StateMain.OnGame = true;
        gamePause = false;
        BtnPause.SetActive(true);
        PausePanel.SetActive(false);
    }

    //点击进入暂停
    void GamePause(GameObject btn)
    {
        // Resume path: gamePause stays true and OnGame false until the countdown ends and
        // gamePauseDismis clears them.
        if (gamePause)
        {
            //开启背景音乐
            GameObject.FindGameObjectWithTag("AudioBackground").GetComponent<AudioSource>().Play();


            StartCoroutine(GamePauseContinue());


            PausePanel.SetActive(false);

            Debug.Log(" btn 点击了暂停按钮");
        }
        else
        {
            if (StateMain.OnGame)
            {
                //关闭背景音乐
                GameObject.FindGameObjectWithTag("AudioBackground").GetComponent<AudioSource>().Stop();

                gamePause = true;
                StateMain.OnGame = false;
                BtnPause.SetActive(false);
                PausePanel.SetActive(true);
              
                print(" you 些当前状态 ： " + StateMain.OnGame);
            }
        }
    }
    /// <summary>
    /// Shows 3, 2, 1 with a tick sound one second apart, then clears the label and returns to play.
    /// </summary>
    IEnumerator GamePauseContinue()
    {
        AC.countDown.Play();
        m_GamePauseTime.text = "3";
        yield return new WaitForSeconds(1f);
        AC.countDown.Play();
        m_GamePauseTime.text = "2";
        yield return new WaitForSeconds(1f);
        AC.countDown.Play();
        m_GamePauseTime.text = "1";
        yield return new WaitForSeconds(1f);
        m_GamePauseTime.text ="";
        gamePauseDismis();
    }
    //程序没点击任何按钮的时候自动进入暂停界面
    void OnApplicationPause()
    {
        // Sets the same flags and panels as GamePause, but leaves the background music playing.
        if (UIEventListener.Get(BtnPause).onClick != null)  //防止前台存在暂停页面
        {
            if (StateMain.OnGame)  //防止已经是暂停了 再执行执行暂停
            {
                gamePause = true;
                StateMain.OnGame = false;

                BtnPause.SetActive(false);
                PausePanel.SetActive(true);
               
                Debug.Log("暂停=====================OnApplicationPause");

            }
        }
    }

    //    重新开始游戏
    void ReGame(GameObject button)
    {
        StateMain.Super = 0;
         Application.LoadLevel(1); //加载主游戏界面

    }
    //回到游戏主界面
    void MainP(GameObject button)
    {
        StateMain.Super = 0;
        PlayerPrefs.SetInt("GameOver", 1);
         Application.LoadLevel(0);  //加载主界面
    }
}
