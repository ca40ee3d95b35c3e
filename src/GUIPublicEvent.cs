/*
 * Handles menu button actions. Panels slide by giving their SpringPosition a target and pop-ups
 * scale with TweenScale, while the background mask and top anchor bar are switched with them and
 * the main menu buttons are hidden. Three PlayerPrefs flags record which panel opened the shop, so
 * HideShop can return there. In the GameOver scene the shop sits at a different height and the
 * mask is left alone.
 */
using UnityEngine;

public class GUIPublicEvent : MonoBehaviour {
    public GameObject[] m_MainMenus;
    public GameObject m_AchievementPanel;
    public GameObject m_ShopPanel;
    public GameObject m_WeaponsPanel;
    public GameObject m_DiamondsPanel;
    public GameObject m_GlodPanel;
    public GameObject m_PropPanel;
    public GameObject m_InfoPanel;
    public GameObject m_SettingPanel;
    public GameObject m_WeaponesInfoPanel;
    public GameObject m_EveryDayLoginPanel;
    public GameObject m_DiamondsButton;
    public GameObject m_GlodButton;
    public GameObject m_WeaponsButton;
    public GameObject m_TopAnchor;
    public HPControl m_HPControl;
    public GameObject m_Mask;
    public GameObject m_About;

    void Start()
    {
        // Start clears the return flags so a flag left from earlier cannot reopen a panel. A
        // PoJiLu of 1 opens the prop panel once and is then cleared.
        PlayerPrefs.SetInt("IsStartGameToProp", 0);
        PlayerPrefs.SetInt("IsAchievementToShop", 0);
        PlayerPrefs.SetInt("IsMyInfoToShop", 0);
        int pojiNumber = PlayerPrefs.GetInt("PoJiLu");
        if (pojiNumber == 1) {
            ShowProp();
            PlayerPrefs.SetInt("PoJiLu", 0);
        }
    }

    public void HideEveryDayLoginPanel()
    {
        m_EveryDayLoginPanel.SetActive(false);
    }

    public void HideMainMenu()
    {
        for (int i = 0; i < m_MainMenus.Length; i++)
        {
            m_MainMenus[i].SetActive(false);
        }
    }
    public void ShowMainMenu()
    {
        for (int i = 0; i < m_MainMenus.Length; i++)
        {
            m_MainMenus[i].SetActive(true);
        }
    }

    public void ShowTopAnchor()
    {
        m_TopAnchor.SetActive(true);
    }
    public void HideTopAnchor()
    {
        m_TopAnchor.SetActive(false);
    }

    public void ShowSetting()
    {
        // Settings stay closed while IsOKNewbieGuide is 2 or less; EveryDayLogin sets it to 0 on
        // the first recorded login.
        int guideState = PlayerPrefs.GetInt("IsOKNewbieGuide");
        if (guideState <= 2)
            return;
        MainBgColorFrom();
        // The settings panel moves to x 2350 when shown and back to zero when hidden.
        SetSpringPosition(m_SettingPanel, new Vector3(2350, 0, 0));
        HideMainMenu();
    }
    public void HideSetting()
    {
        MainBgColorTo();
        SetSpringPosition(m_SettingPanel, Vector3.zero);
        ShowMainMenu();
    }

    public void ShowAbout()
    {
        MainBgColorFrom();
        m_About.GetComponent<TweenScale>().PlayForward();
    }
    public void HideAbout()
    {
        m_About.GetComponent<TweenScale>().PlayReverse();
    }

    public void ShowAchievement()
    {
        HideMainMenu();
        MainBgColorFrom();
        // The achievement panel slides in to x 0 and back out to x -2000, keeping y -75.
        SetSpringPosition(m_AchievementPanel, new Vector3(0, -75, 0));
        m_TopAnchor.SetActive(true);
    }
    public void HideAchievement()
    {
        MainBgColorTo();
        SetSpringPosition(m_AchievementPanel, new Vector3(-2000, -75, 0));
        m_TopAnchor.SetActive(false);
        ShowMainMenu();
    }
    //------------------------------------------------------
    public void ShowWeaponsGrid()
    {
        // One of the three shop tabs is open at a time. The open tab's button is hidden and the
        // other two are shown, and nothing changes when the tab is already open.
        if (!m_TopAnchor.activeSelf)
        {
            m_TopAnchor.SetActive(true);
        }
        if (!m_WeaponsPanel.activeSelf)
        {
            m_WeaponsButton.SetActive(false);
            m_GlodButton.SetActive(true);
            m_DiamondsButton.SetActive(true);
            m_WeaponsPanel.SetActive(true);
            m_DiamondsPanel.SetActive(false);
            m_GlodPanel.SetActive(false);
        }
    }
    public void ShowDiamondsGrid()
    {
        if (!m_TopAnchor.activeSelf)
        {
            m_TopAnchor.SetActive(true);
        }
        if (!m_DiamondsPanel.activeSelf)
        {
            m_WeaponsButton.SetActive(true);
            m_GlodButton.SetActive(true);
            m_DiamondsButton.SetActive(false);
            m_WeaponsPanel.SetActive(false);
            m_DiamondsPanel.SetActive(true);
            m_GlodPanel.SetActive(false);
        }
    }
    public void ShowGlodGrid()
    {
        if (!m_TopAnchor.activeSelf)
        {
            m_TopAnchor.SetActive(true);
        }
        if (!m_GlodPanel.activeSelf)
        {
            m_WeaponsButton.SetActive(true);
            m_GlodButton.SetActive(false);
            m_DiamondsButton.SetActive(true);
            m_WeaponsPanel.SetActive(false);
            m_DiamondsPanel.SetActive(false);
            m_GlodPanel.SetActive(true);
        }
    }
    //-------------------------------------------------------------

    public void ShowShop()
    {
        HideMainMenu();
        // In the GameOver scene the mask is not used and the shop sits at y 53 instead of -108.
        if (Application.loadedLevelName != "GameOver")
        {
            MainBgColorFrom();
        }
        if (Application.loadedLevelName == "GameOver")
        {
            SetSpringPosition(m_ShopPanel, new Vector3(0, 53, 0));
        }
        else
        {
            SetSpringPosition(m_ShopPanel, new Vector3(0, -108, 0));
        }

        m_TopAnchor.SetActive(true);
    }





    public void HideShop()
    {
        if (Application.loadedLevelName != "GameOver")
        {
            MainBgColorTo();
        }
        if (Application.loadedLevelName == "GameOver")
        {
            SetSpringPosition(m_ShopPanel, new Vector3(-2000, 53, 0));
        }
        else
        {
            SetSpringPosition(m_ShopPanel, new Vector3(-2000, -108, 0));
        }
        m_TopAnchor.SetActive(false);
        // Each flag set to 1 reopens the panel the shop was entered from, and more than one can
        // open at once.
        int isStartGameToProp = PlayerPrefs.GetInt("IsStartGameToProp");
        int isAchievementToShop = PlayerPrefs.GetInt("IsAchievementToShop");
        int isMyInfoToShop = PlayerPrefs.GetInt("IsMyInfoToShop");
        Debug.Log("IsStartGameToProp=" + isStartGameToProp + "IsAchievementToShop=" + isAchievementToShop + "IsMyInfoToShop=" + isMyInfoToShop);
        if (isStartGameToProp == 1)
        {
            ShowProp();
        }
        if (isAchievementToShop == 1)
        {
            ShowAchievement();
        }
        if (isMyInfoToShop == 1)
        {
            ShowInfo();
        }
        // The menu is shown first and hidden again when any return panel was opened, so it ends up
        // off behind that panel.
        ShowMainMenu();
        if (isStartGameToProp == 1 || isAchievementToShop == 1 || isMyInfoToShop == 1)
        {
            HideMainMenu();
        }
    }

    public void ShowInfo()
    {
        HideMainMenu();
        // Health grows by one every ten levels; playLv 25 gives 25 / 10 + 2 = 4.
        int blood = PlayerPrefs.GetInt("playLv") / 10 + 2;
        m_HPControl.UpdateBlood(blood);
        MainBgColorFrom();
        SetSpringPosition(m_InfoPanel, new Vector3(0, 62, 0));
        m_TopAnchor.SetActive(true);

    }





    public void HideInfo()
    {
        ShowMainMenu();
        MainBgColorTo();
        SetSpringPosition(m_InfoPanel, new Vector3(-2000, 62, 0));
        m_TopAnchor.SetActive(false);
    }






    /// <summary>
    /// This jumps to the gold tab of the shop from any panel. The prop pop-up scales back, and info
    /// and achievement slide off to x -2000.
    /// </summary>
    public void GlodAdd()
    {
        ShowGlodGrid();
        SetSpringPosition(m_ShopPanel, new Vector3(0, -108, 0));
        m_PropPanel.GetComponent<TweenScale>().PlayReverse();
        SetSpringPosition(m_InfoPanel, new Vector3(-2000, 62, 0));
        SetSpringPosition(m_AchievementPanel, new Vector3(-2000, -75, 0));
    }

    public void DiamondsAdd()
    {
        // This does the same as GlodAdd but opens the diamonds tab.
        ShowDiamondsGrid();
        SetSpringPosition(m_ShopPanel, new Vector3(0, -108, 0));
        m_PropPanel.GetComponent<TweenScale>().PlayReverse();
        SetSpringPosition(m_InfoPanel, new Vector3(-2000, 62, 0));
        SetSpringPosition(m_AchievementPanel, new Vector3(-2000, -75, 0));
    }
    public void ShowProp()
    {
        HideMainMenu();
        if (Application.loadedLevelName != "GameOver") {
            MainBgColorFrom();
        }
       
        m_PropPanel.GetComponent<TweenScale>().PlayForward();
        m_TopAnchor.SetActive(true);
    }

    public void HideProp()
    {
        if (Application.loadedLevelName != "GameOver") {
            MainBgColorTo();
        }
       
        m_PropPanel.GetComponent<TweenScale>().PlayReverse();
        m_TopAnchor.SetActive(false);
        ShowMainMenu();
    }

    public void HideWeaponesInfo()
    {
        ShowMainMenu();
        // Swaps the weapon detail panel out and brings the shop back to its usual y of -108.
        SetSpringPosition(m_WeaponesInfoPanel, new Vector3(-2000, 8.3f, 0));
        SetSpringPosition(m_ShopPanel, new Vector3(0, -108, 0));
    }
    public void ShowWeaponesInfo()
    {
        HideMainMenu();
        SetSpringPosition(m_WeaponesInfoPanel, new Vector3(0, 8.3f, 0));
        SetSpringPosition(m_ShopPanel, new Vector3(-2000, -108, 0));
    }

    public void StartGame()
    {

        PlayerPrefs.SetInt("IsStartGameToProp", 0);
        // Clears the prop return flag and loads the scene at build index 1.
        Application.LoadLevel(1);
    }
    public void IsStartGameToProp()
    {
        // This is set before opening the shop so HideShop returns to the prop panel; the Reset
        // methods cancel it.
        PlayerPrefs.SetInt("IsStartGameToProp", 1);
    }
    public void ResetIsStartGameToProp()
    {
        PlayerPrefs.SetInt("IsStartGameToProp", 0);
    }
    public void IsMyInfoToShop()
    {
        PlayerPrefs.SetInt("IsMyInfoToShop", 1);
    }
    public void ResetIsMyInfoToShop()
    {
        PlayerPrefs.SetInt("IsMyInfoToShop", 0);
    }
    public void IsAchievementToShop()
    {
        PlayerPrefs.SetInt("IsAchievementToShop", 1);
    }
    public void ResetIsAchievementToShop()
    {
        PlayerPrefs.SetInt("IsAchievementToShop", 0);
    }
    void SetSpringPosition(GameObject go, Vector3 pos)
    {
        // The target is set before enabling because the enabled SpringPosition moves the object
        // toward its target.
        go.GetComponent<SpringPosition>().target = pos;
        go.GetComponent<SpringPosition>().enabled = true;
    }

    public void MainBgColorFrom()
    {
        // MainBgColorFrom shows the mask behind an opened panel, and MainBgColorTo hides it again.
        m_Mask.SetActive(true);
    }
    public void MainBgColorTo()
    {
        m_Mask.SetActive(false);
    }

}
