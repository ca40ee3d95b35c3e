/*
 * Drives the menu scene: it shows one panel at a time, sends back buttons to the main panel,
 * starts the game scene, and keeps the waiting music in step with StateMain.isMusic. Start wires
 * the click handlers and opens panel 1, the logo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
///  界面逻辑脚本
/// </summary>
public class ActivityControl : MonoBehaviour
{

    public GameObject[] m_MenuButton;
    public GameObject buyProp;//购买的购物车
    public GameObject gameover;
    public GameObject logo;
    public GameObject main;
    public GameObject myInfo;
    public GameObject rightUp;
    public GameObject seting;
    public GameObject shop;
    public GameObject btnReturnSeting;
    public GameObject btnReturnInfo;
    public GameObject btnReturnShop;
    public GameObject bPRButton;//商店打开的按钮
    public GameObject gameStart;//游戏开始

    public AudioSource musicWait;

    void Awake()
    {
    }
    void Start()
    {
        //点击事件，点击发生后回调函数
        UIEventListener.Get(btnReturnSeting).onClick = UIEventListener.Get(btnReturnInfo).onClick = UIEventListener.Get(bPRButton).onClick = UIEventListener.Get(btnReturnShop).onClick = goBack;
        UIEventListener.Get(gameStart).onClick = GameStart;

        myViewShow(StateMain.showLogo);
    }
    /// <summary>
    /// 控制背景音乐的播放与停止
    /// </summary>
    void Update()
    {
        // Checked every frame, so a change to StateMain.isMusic made elsewhere starts or stops the
        // music within one frame.
        if (!musicWait.isPlaying && StateMain.isMusic)
        {
            musicWait.Play();
        }
        else if(musicWait.isPlaying && !StateMain.isMusic)
        {
            musicWait.Stop();
        }
    }
    /// <summary>
    /// 显示当前界面
    /// </summary>
    /// <param name="curShow"></param>
    public void myViewShow(int curShow)
    {
        // All seven panels are hidden first, so after the switch exactly one is visible for 1 to 7
        // and none for any other number. rightUp is not in this list: only cases 2 and 4 hide it,
        // and no case shows it.
        logo.SetActive(false);        
        buyProp.SetActive(false);
        gameover.SetActive(false);
        main.SetActive(false);
        myInfo.SetActive(false);      
        seting.SetActive(false);
        shop.SetActive(false);

        switch (curShow)
        {
            case StateMain.showLogo:                
                logo.SetActive(true);
                break;

            case StateMain.showMain:
                // The main view reactivates any inactive entry of m_MenuButton before showing main.
                for (int i = 0; i < m_MenuButton.Length; i++)
                {
                    if (!m_MenuButton[i].activeSelf)
                    {
                        m_MenuButton[i].SetActive(true);
                    }
                }
                main.SetActive(true);
                rightUp.SetActive(false);
                break;
            
            case StateMain.showMyInfo:
                myInfo.SetActive(true);
                break;
            
            case StateMain.showSeting:
                seting.SetActive(true);
                rightUp.SetActive(false);
                break;
            
            case StateMain.showShop:
                shop.SetActive(true);               
                break;
            case StateMain.showBuyProp:
                buyProp.SetActive(true);
                break;
            case StateMain.showGameover:
                gameover.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 如果界面设置的按钮是goReturn,那么界面跳转
    /// 参数是被点击的按钮
    /// </summary>
    /// <param name="button"></param>
    private void goBack(GameObject button)
    {
        if (button.tag == "goReturn")
        {
            myViewShow(StateMain.showMain);
        }
    }

    public AsyncOperation async;
    /// <summary>
    /// 用来判断游戏是否开始
    /// 按钮的点击事件触发
    /// </summary>
    /// <param name="button"></param>
    private void GameStart(GameObject button)
    {
        StartCoroutine(LoadLevel());
    }
    //异步加载场景，在yield过程卡顿也可以回调函数，可用于显示进度条
    //yield表示在这个过程中返回，阻塞的过程，在这个方法里可以执行其他任务
    private IEnumerator LoadLevel()
    {
        // Loads build scene 0 without blocking. The ActivityControl flag is written to PlayerPrefs
        // before the yield, while this scene is still running.
        async = Application.LoadLevelAsync(0);
        PlayerPrefs.SetInt("ActivityControl", 1);//标记界面控制脚本
        yield return async;
    }
}
