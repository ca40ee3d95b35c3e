/// <summary>
/// 成就界面控制.
/// </summary>
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All work happens once in Start: it reads randomData.dat (the current drawn set) and gameData.dat
/// (every achievement with its m_IsOk and m_IsReceive flags). It then builds one button per shown
/// entry, draws a new set when the current one is finished, and parents the buttons in a fixed
/// order. OnClickEvent afterwards handles claims and saves gameData.dat.
/// </summary>
public class AchievementControl : MonoBehaviour
{
    /// <summary>
    /// 成就列表.
    /// </summary>
    public List<Achievement> m_Achievements;

    private string m_Json = string.Empty;   //存储储存着成就数据的json格式字符串.
    private string m_Path = string.Empty;   //存储数据成就的文件目录.
    /// <summary>
    /// Names the file GetAchievement reads; Start sets it to randomData.dat and later to
    /// gameData.dat.
    /// </summary>
    private string m_fileName = string.Empty;

    /// <summary>
    /// 成就button预制.
    /// </summary>
    public GameObject m_Btn;

    /// <summary>
    /// 存储所有成就button的节点.
    /// </summary>
    public Transform m_Parent;

    /// <summary>
    /// button预制大小.
    /// </summary>
    public Vector3 m_Scale;

    /// <summary>
    /// 全部完成没.
    /// </summary>
    public bool isFullOk = false;

    /// <summary>
    /// 当前可随机的数据.
    /// </summary>
    private List<Achievement> m_CurrentRandom;

    /// <summary>
    /// 最终随机取到的三个数据.
    /// </summary>
    public List<int> m_RandomVals;

    /// <summary>
    /// 未领取按钮.
    /// </summary>
    public GameObject m_BtnAnim;

    /// <summary>
    /// 未领取的成就数量.
    /// </summary>
    public int m_NoReceive = 0;

    /// <summary>
    /// 测试模式.
    /// </summary>
    public int m_IsTestCount = 1;

    public bool m_IsUseOtherPath = false;

    /// <summary>
    /// Start stores the randomData.dat entry count in m_Count1 and the gameData.dat entry count in
    /// m_Count2.
    /// </summary>
    private int m_Count1 = 0;
    private int m_Count2 = 0;
    private int m_Count3 = 0;

    private string name1 = string.Empty;
    private string name2 = string.Empty;

    private FileInfo m_TestFile1;
    private FileInfo m_TestFile2;

    public string m_TestPath = string.Empty;

    void Awake()
    {
        // Needs an EveryDayLogin in the scene, since FindObjectOfType returns null otherwise.
        // Calling it in Awake runs CreateGameData ahead of every Start, including the gameData.dat
        // read in this class.
        FindObjectOfType<EveryDayLogin>().CreateGameData();
    }
    // Use this for initialization
    void Start()
    {
        // Must stay ahead of the reads below: the EveryDayLogin call runs first, then
        // randomData.dat is read and then gameData.dat.
        FindObjectOfType<EveryDayLogin>().CreateRadmonData();

        m_CurrentRandom = new List<Achievement>();
        m_RandomVals = new List<int>();
        // GetAchievement reads whichever file m_fileName names, so the name is set first. This
        // read fills m_Achievements with the set saved to randomData.dat, which this Start
        // rewrites whenever it draws a new set.
        m_fileName = "randomData.dat";
        GetAchievement();

        //创建随机成就按钮.
        List<GameObject> notOkAchievement = new List<GameObject>();
        List<GameObject> isOkAchievement = new List<GameObject>();
        List<GameObject> hasReceiveAchievement = new List<GameObject>();

        List<GameObject> drawnAchievement = new List<GameObject>();

        //拿到随机生成的成就的数量
        List<Achievement> randomSet = m_Achievements;
        // randomSet keeps the reference to the randomData.dat list while the second GetAchievement call
        // reassigns m_Achievements to the gameData.dat list.
        int randomCount = randomSet.Count;
        m_Count1 = randomCount;//拿到成就的数量

        for (int i = 0; i < m_Achievements.Count; i++)
        {
            // Random-set entries that are not complete get a plain button. No click handler is
            // attached, and the Receive, OK and NO children keep their prefab state.
            if (m_Achievements[i].m_IsOk == 0)
            {
                string achievementName = m_Achievements[i].m_AchievementName;
                int reward = m_Achievements[i].m_Reward;
                int markup = m_Achievements[i].m_Markup;
                GameObject button = Instantiate(m_Btn) as GameObject;
                button.transform.FindChild("AchievementName_Label").GetComponent<UILabel>().text = achievementName;
                button.transform.FindChild("GlodCount_Label").GetComponent<UILabel>().text = "获得" + reward.ToString() + "金币";
                button.transform.FindChild("Markup_Label").GetComponent<UILabel>().text = markup.ToString();
                button.transform.localScale = m_Scale;
                notOkAchievement.Add(button);
            }
        }

        // From here on, m_Achievements is the full gameData.dat list; OnClickEvent later changes
        // and saves this same list.
        m_fileName = "gameData.dat";
        GetAchievement();

        //拿到所有成就的数量.
        int Count = m_Achievements.Count;
        m_Count2 = Count;
        int randomLevel = 0;    //存储可以随机生成的成就的等级.
        int AchievementOk = 0;  //存储已经完成的成就的数量.
        for (int j = 0; j < Count; j++)
        {
            // Entries of these two types are left out of the completed count, the button lists and
            // the level tallies below.
            if (m_Achievements[j].m_AchievementType == AchievementType.CumulativePickupBox
            || m_Achievements[j].m_AchievementType == AchievementType.CumulativeUseRelayRace)
            {
                continue;
            }
            //计算完成的成就的数量.
            for (int k = 0; k < randomSet.Count; k++)
            {
                if (randomSet[k].m_Markup == m_Achievements[j].m_Markup)
                {
                    if (m_Achievements[j].m_IsOk == 1)
                    {
                        Debug.Log("已完成的成就数量 gameData.dat:" + m_Achievements[j].m_AchievementName);
                        AchievementOk++;
                    }
                }
            }
            // Every completed entry gets a button, and m_IsReceive decides whether it is claimable
            // (0) or already claimed (1). Any other value puts the button in neither list, so it
            // is never parented under m_Parent.
            if (m_Achievements[j].m_IsOk == 1)
            {
                string achievementName = m_Achievements[j].m_AchievementName;
                int reward = m_Achievements[j].m_Reward;
                int markup = m_Achievements[j].m_Markup;
                GameObject button = Instantiate(m_Btn) as GameObject;
                button.transform.FindChild("AchievementName_Label").GetComponent<UILabel>().text = achievementName;
                button.transform.FindChild("GlodCount_Label").GetComponent<UILabel>().text = "获得" + reward.ToString() + "金币";
                button.transform.FindChild("Markup_Label").GetComponent<UILabel>().text = markup.ToString();
                button.transform.localScale = m_Scale;

                #region "//未领取的成就和已经领取的成就分开存储."
                // Unclaimed: only Receive_Button is shown, and clicking it passes that child to
                // OnClickEvent. m_NoReceive counts these buttons so OnClickEvent can tell when the
                // last one has been claimed.
                if (m_Achievements[j].m_IsReceive == 0)
                {
                    m_NoReceive++;
                    hasReceiveAchievement.Add(button);
                    button.transform.FindChild("Receive_Button").gameObject.SetActive(true);
                    button.transform.FindChild("OK_Button").gameObject.SetActive(false);
                    button.transform.FindChild("NO_Button").gameObject.SetActive(false);
                    UIEventListener.Get(button.transform.FindChild("Receive_Button").gameObject).onClick += OnClickEvent;//领取的成就.
                }
                else if (m_Achievements[j].m_IsReceive == 1)
                {
                    isOkAchievement.Add(button);
                    button.transform.FindChild("OK_Button").gameObject.SetActive(true);
                    button.transform.FindChild("NO_Button").gameObject.SetActive(false);
                    button.transform.FindChild("Receive_Button").gameObject.SetActive(false);
                }
                #endregion
            }
        }

        //成就激活按钮.
        if (m_NoReceive > 0)
        {
            // Shown while at least one completed reward is unclaimed; OnClickEvent hides it again
            // once m_NoReceive drops to 0.
            m_BtnAnim.SetActive(true);
        }
        else
        {
            m_BtnAnim.SetActive(false);
        }
        //当完成的成就数量和可供完成的成就数量相等时.
        if (randomCount == AchievementOk)
        {
            // Reached when every random-set entry is complete. With an empty randomData list both
            // counts are 0, so this also holds.
            Debug.Log("全部完成。。。" + AchievementOk);
            isFullOk = true;
        }

        if (randomCount == 0)
        {
            isFullOk = true;
        }

        // A new set is drawn and randomData.dat rewritten only when the current set is finished or
        // empty; otherwise the saved set stays and is shown again on the next Start.
        if (isFullOk)
        {
            #region "计算每个级别完成的数量."
            // Tally of completed entries for each level from 1 to 7; entries with any other level
            // are not counted.
            int one = 0;
            int two = 0;
            int three = 0;
            int four = 0;
            int five = 0;
            int six = 0;
            int seven = 0;

            // A level counts as cleared only when its completed tally equals exactly 16.
            int result = 16;

            for (int l = 0; l < Count; l++)     //循环拿到每个级别完成的成就的数量.
            {
                if(m_Achievements[l].m_AchievementType == AchievementType.CumulativePickupBox 
                    || m_Achievements[l].m_AchievementType == AchievementType.CumulativeUseRelayRace)
                {
                    continue;
                }
                if (m_Achievements[l].m_IsOk == 1)
                {
                    if (m_Achievements[l].m_Level == 1)     //从第一级开始到第七级.
                    {
                        one++;
                    }
                    if (m_Achievements[l].m_Level == 2)
                    {
                        two++;
                    }
                    if (m_Achievements[l].m_Level == 3)
                    {
                        three++;
                    }
                    if (m_Achievements[l].m_Level == 4)
                    {
                        four++;
                    }
                    if (m_Achievements[l].m_Level == 5)
                    {
                        five++;
                    }
                    if (m_Achievements[l].m_Level == 6)
                    {
                        six++;
                    }
                    if (m_Achievements[l].m_Level == 7)
                    {
                        seven++;
                    }
                }
            }
            #endregion
            #region "计算当前可随机的成就等级."
            // Collects the open entries of the lowest uncleared level: level L is chosen when
            // level L-1 is cleared and no level from L to 7 is. Example: tallies of 16, 9, 0 and
            // so on pick the open level-2 entries and set randomLevel to 2, while tallies all
            // below 16 pick level 1. Once level 7 reaches 16, nothing is collected and randomLevel
            // ends at 0.
            for (int m = 0; m < Count; m++)
            {
                if (m_Achievements[m].m_AchievementType == AchievementType.CumulativePickupBox
                    || m_Achievements[m].m_AchievementType == AchievementType.CumulativeUseRelayRace)
                {
                    continue;
                }
                //随机第一级的数据.
                if (one != result && two != result && three != result && four != result && five != result && six != result && seven != result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 1)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第二级的数据.
                else if (two != result && three != result && four != result && five != result && six != result && seven != result && one == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 2)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第三级的数据.
                else if (three != result && four != result && five != result && six != result && seven != result && two == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 3)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第四级的数据.
                else if (four != result && five != result && six != result && seven != result && three == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 4)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第五级的数据.
                else if (five != result && six != result && seven != result && four == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 5)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第六级的数据.
                else if (six != result && seven != result && five == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 6)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                //随机第七级的数据.
                else if (seven != result && six == result
                    && m_Achievements[m].m_IsOk == 0 && m_Achievements[m].m_Level == 7)
                {
                    randomLevel = m_Achievements[m].m_Level;
                    m_CurrentRandom.Add(m_Achievements[m]);
                }
                else if (seven == result)
                {
                    randomLevel = 0;
                    Debug.Log("完成所有级别的成就.");
                }
            }
            #endregion
            #region"随机生成当前可完成的种类的成就的数据."
            //随机生成当前可完成的种类的成就的数据.
            Debug.Log("可随机的级别为:" + randomLevel + "数量：" + m_CurrentRandom.Count);
            // With more than three candidates, distinct indices are drawn by retrying until three
            // are held. The count check comes before each add, so exactly three are kept. Example:
            // five candidates may give [4, 0, 2].
            if (m_CurrentRandom.Count > 3)
            {
                while (true)
                {
                    int index = Random.Range(0, m_CurrentRandom.Count);
                    if (m_RandomVals.Count >= 3)
                    {
                        break;
                    }
                    if (!m_RandomVals.Contains(index))
                    {
                        m_RandomVals.Add(index);
                    }
                }
            }
            else
            {
                // Three or fewer candidates are all taken in order, so an empty candidate list
                // yields an empty set.
                for (int n = 0; n < m_CurrentRandom.Count; n++)
                {
                    m_RandomVals.Add(n);
                }
            }
            #endregion
            #region"存储随机生成的成就的信息."
            // newSet collects the chosen Achievement objects themselves. They come from the
            // gameData.dat list, so their m_Markup values are ones OnClickEvent can find there.
            List<Achievement> newSet = new List<Achievement>();
            for (int n = 0; n < m_RandomVals.Count; n++)
            {
                string achievementName = m_CurrentRandom[m_RandomVals[n]].m_AchievementName;
                int reward = m_CurrentRandom[m_RandomVals[n]].m_Reward;
                int markup = m_CurrentRandom[m_RandomVals[n]].m_Markup;
                newSet.Add(m_CurrentRandom[m_RandomVals[n]]);
                // Drawn entries get a button with the Receive_Button handler attached; their
                // Receive, OK and NO children keep their prefab state.
                GameObject button = Instantiate(m_Btn) as GameObject;
                button.transform.FindChild("AchievementName_Label").GetComponent<UILabel>().text = achievementName;
                button.transform.FindChild("GlodCount_Label").GetComponent<UILabel>().text = "获得" + reward.ToString() + "金币";
                button.transform.FindChild("Markup_Label").GetComponent<UILabel>().text = markup.ToString();
                button.transform.localScale = m_Scale;
                //当没有领取这个成就的时候，注册触发事件.
                UIEventListener.Get(button.transform.FindChild("Receive_Button").gameObject).onClick += OnClickEvent;
                drawnAchievement.Add(button);
            }
            #endregion
            #region"序列化生成的具体成就的数据，以便查看."
            string dataRandom = JsonFx.Json.JsonWriter.Serialize(newSet);
            // FileUtility takes its file name from the static s_FileName, so the name must be set
            // right before CreateFile. The set saved here is what the next Start reads from
            // randomData.dat.
            FileUtility.s_FileName = "randomData.dat";
            FileUtility.CreateFile(dataRandom, true);
            Debug.Log("取到新的随机数量:" + newSet.Count);
            #endregion        
        }
        #region"排序节点，以便能够在Windows中从上到下排列顺序."
        //对节点进行排序，以便能在Windows里面能够依次排序在成就界面.
        for (int i = 0; i < hasReceiveAchievement.Count; i++)
        {
            // Setting parent appends each button as the last child, so the sibling order is:
            // unclaimed completed, newly drawn, still open from the saved set, then claimed.
            // Assigning transform.parent keeps world scale, so localScale is reset to m_Scale
            // afterwards.
            hasReceiveAchievement[i].transform.parent = m_Parent;
            hasReceiveAchievement[i].transform.localScale = m_Scale;
        }
        for (int i = 0; i < drawnAchievement.Count; i++)
        {
            drawnAchievement[i].transform.parent = m_Parent;
            drawnAchievement[i].transform.localScale = m_Scale;
        }
        for (int i = 0; i < notOkAchievement.Count; i++)
        {
            notOkAchievement[i].transform.parent = m_Parent;
            notOkAchievement[i].transform.localScale = m_Scale;
        }
        for (int i = 0; i < isOkAchievement.Count; i++)
        {
            isOkAchievement[i].transform.parent = m_Parent;
            isOkAchievement[i].transform.localScale = m_Scale;
        }
        #endregion
    }

    /// <summary>
    /// current is the Receive_Button child, and its parent is the achievement button whose
    /// Markup_Label links back to the data. Hiding Receive_Button stops the same button from being
    /// claimed twice.
    /// </summary>
    private void OnClickEvent(GameObject current)
    {

        //领取成就之后，改变显示.
        m_NoReceive--;
        if (m_NoReceive <= 0)
        {
            m_BtnAnim.SetActive(false);
            Debug.Log("领取了所有完成的成就");
        }
        Transform button = current.transform.parent;
        current.SetActive(false);
        button.FindChild("OK_Button").gameObject.SetActive(true);
        //领取成就，修改成就的状态，主要是IsReceive.
        string markupText = button.FindChild("Markup_Label").GetComponent<UILabel>().text;
        // int.Parse throws if the label text is not a number. Every entry of the gameData.dat list
        // with this markup is marked claimed and pays its m_Reward. goldNum reads as 0 when unset,
        // so a reward of 50 on 120 stored coins leaves 170.
        int markup = int.Parse(markupText);
        for (int i = 0; i < m_Achievements.Count; i++)
        {
            if (m_Achievements[i].m_Markup == markup)
            {
                m_Achievements[i].m_IsReceive = 1;
                PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + m_Achievements[i].m_Reward);
            }
        }

        //成就的状态改变之后，在序列化成信息.
        if (Application.platform == RuntimePlatform.Android)          //安卓平台.
        {
            // The whole list, including the new m_IsReceive values, is written back to
            // gameData.dat so the claim survives the next Start.
            FileUtility.s_FileName = "gameData.dat";
            string data = JsonFx.Json.JsonWriter.Serialize(m_Achievements);
            FileUtility.CreateFile(data, true);
        }
        else
        {
            FileUtility.s_FileName = "gameData.dat";
            string data = JsonFx.Json.JsonWriter.Serialize(m_Achievements);
            FileUtility.CreateFile(data, true);
        }
    }

    /// <summary>
    /// Reads the file named by m_fileName through FileUtility, which is steered by its static
    /// s_FileName, and replaces m_Achievements with the parsed list. Callers must set m_fileName
    /// first. m_Path is read only by ReadData.
    /// </summary>
    private void GetAchievement()
    {
        m_Path = FileUtility.GetDataPersistentPath() + "/" + m_fileName;
        if (Application.platform == RuntimePlatform.Android)
        {

            FileUtility.s_FileName = m_fileName;

            m_Json = FileUtility.ReadFile(true);
            m_Achievements = SerializeJsonUtility.JsonToClasseList<Achievement>(m_Json);
        }
        else
        {
            FileUtility.s_FileName = m_fileName;

            m_Json = FileUtility.ReadFile(true);
            m_Achievements = SerializeJsonUtility.JsonToClasseList<Achievement>(m_Json);
        }
    }

    //通过www读取.
    private IEnumerator ReadData()
    {
        // Yielding the WWW request resumes the coroutine after the load ends, and the text then
        // replaces m_Json.
        WWW www = new WWW(m_Path);
        yield return www;
        if (www.isDone)
        {
            m_Json = www.text;
        }
    }
}
