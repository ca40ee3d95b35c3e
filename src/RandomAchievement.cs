/*
 * Tracks up to three still-open random achievements from randomData.dat during play. Start reads
 * the file, drops entries already done (m_IsOk == 1), indexes the rest by achievement type and
 * puts the first three into the three slot fields. Every thirtieth frame Update compares each
 * slot's target with the live count from AchievementSituation. A completed slot shows a pop-up and
 * tip, is marked done in both randomData.dat and gameData.dat, and is removed from the dictionary
 * so it fires once. The remaining slots get their labels refreshed with name and current count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class RandomAchievement : MonoBehaviour
{
    public UILabel[] m_AchievementName;
    public UILabel m_Tip;

    public Dictionary<string, Achievement> m_AchievementDic = new Dictionary<string, Achievement>();

    public List<Achievement> m_Achievements;
    public AchievementSituation m_AchievementSituation;

    /// <summary>
    /// Also reassigned by UpdateData, which leaves it as "gameData.dat"; GetAchievement reads
    /// whatever it holds.
    /// </summary>
    private string m_fileName = "randomData.dat";

    public string m_AchievementType1 = string.Empty;
    public string m_AchievementType2 = string.Empty;
    public string m_AchievementType3 = string.Empty;


    public GameObject m_Parent;
    public GameObject m_NewAchievementPre;

    private string m_Json = string.Empty;
    private string m_Path = string.Empty;
    void Start()
    {
        if (!m_AchievementSituation)
        {
            m_AchievementSituation = GameObject.FindObjectOfType<AchievementSituation>();
        }
        // FileUtility keeps the file name in a static field, so it must be set before every
        // ReadFile or CreateFile call.
        FileUtility.s_FileName = m_fileName;
        //获取随机成就数据
        if (Application.platform == RuntimePlatform.Android)
        {
            FileUtility.s_FileName = m_fileName;
            m_Json = FileUtility.ReadFile(true);
        }
        else
        {
            FileUtility.s_FileName = m_fileName;
            m_Json = FileUtility.ReadFile(true);
        }
        if (!string.IsNullOrEmpty(m_Json))
        {
            m_Achievements = SerializeJsonUtility.JsonToClasseList<Achievement>(m_Json);
            // Removing at i and stepping i back keeps the index on the next entry, so the slots
            // get the first three open entries: [done, A, done, B, C] gives slots A, B, C.
            for (int i = 0; i < m_Achievements.Count; i++)
            {
                if (m_Achievements[i].m_IsOk == 1)
                {
                    m_Achievements.Remove(m_Achievements[i]);
                    i--;
                }
                else
                {

                    string achievementType = m_Achievements[i].m_AchievementType.ToString();
                    // Dictionary.Add throws ArgumentException if two open entries share a type;
                    // with fewer than three open entries the unused slot fields keep their initial
                    // value.
                    m_AchievementDic.Add(achievementType, m_Achievements[i]);
                    if (i == 0)
                    {
                        m_AchievementType1 = achievementType;
                    }
                    if (i == 1)
                    {
                        m_AchievementType2 = achievementType;
                    }
                    if (i == 2)
                    {
                        m_AchievementType3 = achievementType;
                    }
                }
            }

            Debug.Log("获取到了随机的成就数量：" + m_Achievements.Count);
        }
    }
    void Update()
    {
        // A slot completes when its target is less than or equal to the current count, e.g. target
        // 50 with count 50 completes.
        if (Time.frameCount % 30 == 0)
        {
            if (m_AchievementDic.ContainsKey(m_AchievementType1))
            {
                if (m_AchievementDic[m_AchievementType1].m_TargetCount <= AchievementSituation.GetAchievementData(m_AchievementType1))
                {
                    //动画通知
                    CreateNewAchievementPre();
                    //存储该成就状态到本地

                    UpdateData(m_AchievementDic[m_AchievementType1].m_Markup);

                    //修改UI 文字
                    m_AchievementName[0].text = "完成成就:" + m_AchievementDic[m_AchievementType1].m_AchievementName;
                    m_Tip.gameObject.GetComponent<TweenScale>().enabled = true;
                    m_Tip.text = "完成成就:" + m_AchievementDic[m_AchievementType1].m_AchievementName;
                    Debug.Log("完成成就:" + m_AchievementDic[m_AchievementType1].m_AchievementName);

                    // Once removed, the ContainsKey checks fail, so each achievement is announced
                    // and saved once and its label keeps the completion text.
                    m_AchievementDic.Remove(m_AchievementType1);
                }
            }
            if (m_AchievementDic.ContainsKey(m_AchievementType2))
            {
                if (m_AchievementDic[m_AchievementType2].m_TargetCount <= AchievementSituation.GetAchievementData(m_AchievementType2))
                {
                    //动画通知
                    CreateNewAchievementPre();
                    //存储该成就状态到本地
                    UpdateData(m_AchievementDic[m_AchievementType2].m_Markup);


                    m_AchievementName[1].text = "完成成就:" + m_AchievementDic[m_AchievementType2].m_AchievementName;
                    m_Tip.gameObject.GetComponent<TweenScale>().enabled = true;
					m_Tip.text = "完成成就:" + m_AchievementDic[m_AchievementType2].m_AchievementName;
                    Debug.Log("完成成就:" + m_AchievementDic[m_AchievementType2].m_AchievementName);

                    m_AchievementDic.Remove(m_AchievementType2);
                }
            }
            if (m_AchievementDic.ContainsKey(m_AchievementType3))
            {
                if (m_AchievementDic[m_AchievementType3].m_TargetCount <= AchievementSituation.GetAchievementData(m_AchievementType3))
                {
                    //动画通知
                    CreateNewAchievementPre();
                    //存储该成就状态到本地
                    UpdateData(m_AchievementDic[m_AchievementType3].m_Markup);

                    m_AchievementName[2].text = "完成成就:" + m_AchievementDic[m_AchievementType3].m_AchievementName;
                    m_Tip.gameObject.GetComponent<TweenScale>().enabled = true;
					m_Tip.text = "完成成就:" + m_AchievementDic[m_AchievementType3].m_AchievementName;
                    Debug.Log("完成成就:" + m_AchievementDic[m_AchievementType3].m_AchievementName);

                    m_AchievementDic.Remove(m_AchievementType3);
                }
            }
            // Only indices 0 to 2 are written; pending slots show name, "==" and the current
            // count.
            for (int i = 0; i < m_AchievementName.Length; i++)
            {
                if (i == 0)
                {
                    if (m_AchievementDic.ContainsKey(m_AchievementType1))
                        m_AchievementName[i].text =m_AchievementDic[m_AchievementType1].m_AchievementName + "==" + AchievementSituation.GetAchievementData(m_AchievementType1);
                }
                if (i == 1)
                {
                    if (m_AchievementDic.ContainsKey(m_AchievementType2))
                        m_AchievementName[i].text = m_AchievementDic[m_AchievementType2].m_AchievementName + "==" + AchievementSituation.GetAchievementData(m_AchievementType2);
                }
                if (i == 2)
                {
                    if (m_AchievementDic.ContainsKey(m_AchievementType3))
                        m_AchievementName[i].text =  m_AchievementDic[m_AchievementType3].m_AchievementName + "==" + AchievementSituation.GetAchievementData(m_AchievementType3);
                }
            }
        }
    }

    /// <summary>
    /// 每次都创建一个新的预制对象
    /// </summary>
    void CreateNewAchievementPre()
    {
        GameObject go = Instantiate(m_NewAchievementPre) as GameObject;
        go.transform.parent = m_Parent.transform;
        // Position and unit scale are set after parenting, so they are in m_Parent's space.
        go.transform.localPosition = new Vector3(-19, -1440, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        StartCoroutine(ReverseAchievement(go));
    }

    /// <summary>
    /// The pop-up stays 1.5 seconds, plays its scale tween backwards and is destroyed a second
    /// later, 2.5 seconds after creation.
    /// </summary>
    IEnumerator ReverseAchievement(GameObject go)
    {
        yield return new WaitForSeconds(1.5f);
        go.GetComponent<TweenScale>().PlayReverse();
        yield return new WaitForSeconds(1f);
        Destroy(go);
    }
    /// <summary>
    /// Clears the tip text two seconds after being called.
    /// </summary>
    public void FontScale()
    {
        Invoke("ResetFont", 2f);
    }
    void ResetFont()
    {
        m_Tip.text = string.Empty;
    }
    /// <summary>
    /// 更新本地数据
    /// </summary>
    /// <param name="markUp">成就标记</param>
    void UpdateData(int markUp)
    {
        // Reads each file fresh, marks the entry with this markup done and writes it back.
        // m_Achievements ends up holding the gameData.dat list, while the dictionary keeps the
        // objects from Start's list, which this does not touch.
        m_fileName = "randomData.dat";
        GetAchievement();
        for (int i = 0; i < m_Achievements.Count; i++)
        {
            if (m_Achievements[i].m_Markup == markUp)
            {
                m_Achievements[i].m_IsOk = 1;
            }
        }
        FileUtility.s_FileName = "randomData.dat";
        string json = JsonFx.Json.JsonWriter.Serialize(m_Achievements);
        FileUtility.CreateFile(json, true);

        m_fileName = "gameData.dat";
        GetAchievement();
        for (int i = 0; i < m_Achievements.Count; i++)
        {
            if (m_Achievements[i].m_Markup == markUp)
            {
                m_Achievements[i].m_IsOk = 1;
            }
        }
        FileUtility.s_FileName = "gameData.dat";
        json = JsonFx.Json.JsonWriter.Serialize(m_Achievements);
        FileUtility.CreateFile(json, true);

        Debug.Log("完成成就并更新数据到本地randomData.dat & gameData.dat");
    }
    /// <summary>
    /// Fetches m_Path over WWW and replaces m_Path with the downloaded text.
    /// </summary>
    IEnumerator ReadData()
    {

        WWW www = new WWW(m_Path);
        yield return www;
        if (www.isDone)
        {
            m_Path = www.text;
        }

    }
    /// <summary>
    /// 获取成就数据
    /// </summary>
    void GetAchievement()
    {
        // m_Path is built from the raw data path, but the read goes through FileUtility with the
        // same file name on every platform.
        m_Path = FileUtility.GetDataRawPath() + "/" + m_fileName;
        if (Application.platform == RuntimePlatform.Android)
        {
            FileUtility.s_FileName = m_fileName;
            m_Json = FileUtility.ReadFile(true);
        }
        else
        {
            FileUtility.s_FileName = m_fileName;
            m_Json = FileUtility.ReadFile(true);
        }
        m_Achievements = SerializeJsonUtility.JsonToClasseList<Achievement>(m_Json);
    }
}
