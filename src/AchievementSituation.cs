/*
 * Keeps per-run and lifetime play statistics: kills by monster size, coins, pickups, item uses and
 * attacks. Each one is stored in PlayerPrefs under a key equal to its property name. Every getter
 * reloads its backing field from PlayerPrefs and every setter writes straight back, so the private
 * fields only mirror the last read or write and all callers share one stored value. Start zeroes
 * the per-run counters every time, and all counters when m_IsClearData is set. The static helpers
 * reach the same keys by string for callers that hold no instance.
 */
using UnityEngine;

public class AchievementSituation : MonoBehaviour
{
    /// <summary>
    /// 一局杀死小怪物.
    /// </summary>
    private int m_OneBureauKillSmallMonster;
    /// <summary>
    /// 一局杀死中型怪物.
    /// </summary>
    private int m_OneBureauKillMiddleMonster;
    /// <summary>
    /// 一局杀死大型怪物.
    /// </summary>
    private int m_OneBureauKillBigMonster;
    /// <summary>
    /// 累计杀死小怪物.
    /// </summary>
    private int m_CumulativeKillSmallMonster;
    /// <summary>
    /// 累计杀死中怪物.
    /// </summary>
    private int m_CumulativeKillMiddleMonster;
    /// <summary>
    /// 累计杀死大怪物.
    /// </summary>
    private int m_CumulativeKillBigMonster;
    /// <summary>
    /// 一局得到的金币.
    /// </summary>
    private int m_OneBureauGetMoney;
    /// <summary>
    /// 累计得到的金币.
    /// </summary>
    private int m_CumulativeGetMoney;
    /// <summary>
    /// 累计拾取分数.
    /// </summary>
    private int m_CumulativePickupFraction;
    /// <summary>
    /// 累计拾取冲刺.
    /// </summary>
    private int m_CumulativePickupSprint;
    /// <summary>
    /// 累计拾取飞行鞋.
    /// </summary>
    private int m_CumulativePickupFlyingShoes;
    /// <summary>
    /// 累计拾取无敌.
    /// </summary>
    private int m_CumulativePickupInvincible;
    /// <summary>
    /// 累计拾取宝箱.
    /// </summary>
    private int m_CumulativePickupBox;
    /// <summary>
    /// 累计开局冲刺.
    /// </summary>
    private int m_CumulativeUseOpeningRush;
    /// <summary>
    /// 累计使用保护.
    /// </summary>
    private int m_CumulativeUseProtection;
    /// <summary>
    /// 累计使用接力赛.
    /// </summary>
    private int m_CumulativeUseRelayRace;
    /// <summary>
    /// 累计使用死亡火箭.
    /// </summary>
    private int m_CumulativeUseDeadRocket;
    /// <summary>
    /// 累计攻击次数.
    /// </summary>
    private int m_CumulativeAttackCount;

    /// <summary>
    /// 随机成就脚本.
    /// </summary>
    public RandomAchievement m_RandomAchievement;

    /// <summary>
    /// 为了不影响到测试人员的数据，所以默认为false.
    /// </summary>
    public bool m_IsClearData = false;

    /// <summary>
    /// Order: the optional full wipe, then the RandomAchievement lookup, then the per-run reset.
    /// Per-run counters are therefore always 0 after Start, whether or not the wipe ran.
    /// </summary>
    void Start()
    {
        // Leaving m_IsClearData false keeps the lifetime totals already stored on the device.
        // Turning it on resets every key through the setters, which write to PlayerPrefs.
        if (m_IsClearData)
        {
            CumulativeAttackCount = 0;
            CumulativeGetMoney = 0;
            CumulativeKillBigMonster = 0;
            CumulativeKillMiddleMonster = 0;
            CumulativeKillSmallMonster = 0;
            CumulativePickupBox = 0;
            CumulativePickupFlyingShoes = 0;
            CumulativePickupFraction = 0;
            CumulativePickupInvincible = 0;
            CumulativePickupSprint = 0;
            CumulativeUseDeadRocket = 0;
            CumulativeUseOpeningRush = 0;
            CumulativeUseProtection = 0;
            CumulativeUseRelayRace = 0;
            OneBureauGetMoney = 0;
            OneBureauKillBigMonster = 0;
            OneBureauKillMiddleMonster = 0;
            OneBureauKillSmallMonster = 0;
        }

        // FindObjectOfType returns null when no RandomAchievement exists, and this overwrites any
        // value assigned to the public field in the Inspector.
        m_RandomAchievement = FindObjectOfType<RandomAchievement>();

        //将这些数据置为0.
        OneBureauGetMoney = 0;
        // Together with OneBureauGetMoney above, these per-run counters restart at 0 on every
        // Start, while the Cumulative keys keep growing across runs.
        OneBureauKillBigMonster = 0;
        OneBureauKillMiddleMonster = 0;
        OneBureauKillSmallMonster = 0;
    }
	
    #region set/get方法.产成set和get的快捷键:ctrl r+e

    /// <summary>
    /// 一局杀死小怪物.
    /// </summary>
    public int OneBureauKillSmallMonster
    {
        // Reads PlayerPrefs on every access, so a value written elsewhere, even through
        // SetAchievementData, is seen at once. A key that was never written reads as 0.
        get
        {
            m_OneBureauKillSmallMonster = PlayerPrefs.GetInt("OneBureauKillSmallMonster");
            return m_OneBureauKillSmallMonster;
        }
        // Writes through to PlayerPrefs at once. An increment such as OneBureauKillSmallMonster++
        // is a read followed by a write, so a stored 4 becomes 5. The value is a plain int with no
        // clamp.
        set
        {
            m_OneBureauKillSmallMonster = value;
            // PlayerPrefs holds writes in memory until Unity saves them, on quit or on
            // PlayerPrefs.Save.
            PlayerPrefs.SetInt("OneBureauKillSmallMonster", m_OneBureauKillSmallMonster);
        }
    }
    /// <summary>
    /// 一局杀死中怪物.
    /// </summary>
    public int OneBureauKillMiddleMonster
    {
        get
        {
            m_OneBureauKillMiddleMonster = PlayerPrefs.GetInt("OneBureauKillMiddleMonster");
            return m_OneBureauKillMiddleMonster;
        }
        set
        {
            m_OneBureauKillMiddleMonster = value;
            PlayerPrefs.SetInt("OneBureauKillMiddleMonster", m_OneBureauKillMiddleMonster);
        }
    }
    /// <summary>
    /// 一局杀死大怪物.
    /// </summary>
    public int OneBureauKillBigMonster
    {
        get
        {
            m_OneBureauKillBigMonster = PlayerPrefs.GetInt("OneBureauKillBigMonster");
            return m_OneBureauKillBigMonster;
        }
        set
        {
            m_OneBureauKillBigMonster = value;
            PlayerPrefs.SetInt("OneBureauKillBigMonster", m_OneBureauKillBigMonster);
        }
    }
    /// <summary>
    /// 总共杀死小怪物.
    /// </summary>
    public int CumulativeKillSmallMonster
    {
        // Lifetime counterpart of OneBureauKillSmallMonster; in Start it is reset only when
        // m_IsClearData is set.
        get
        {
            m_CumulativeKillSmallMonster = PlayerPrefs.GetInt("CumulativeKillSmallMonster");
            return m_CumulativeKillSmallMonster;
        }
        set
        {
            m_CumulativeKillSmallMonster = value;
            PlayerPrefs.SetInt("CumulativeKillSmallMonster", m_CumulativeKillSmallMonster);
        }
    }
    /// <summary>
    /// 总共杀死中怪物.
    /// </summary>
    public int CumulativeKillMiddleMonster
    {
        get
        {
            m_CumulativeKillMiddleMonster = PlayerPrefs.GetInt("CumulativeKillMiddleMonster");
            return m_CumulativeKillMiddleMonster;
        }
        set
        {
            m_CumulativeKillMiddleMonster = value;
            PlayerPrefs.SetInt("CumulativeKillMiddleMonster", m_CumulativeKillMiddleMonster);
        }
    }
    /// <summary>
    /// 总共杀死大怪物.
    /// </summary>
    public int CumulativeKillBigMonster
    {
        get
        {
            m_CumulativeKillBigMonster = PlayerPrefs.GetInt("CumulativeKillBigMonster");
            return m_CumulativeKillBigMonster;
        }
        set
        {
            m_CumulativeKillBigMonster = value;
            PlayerPrefs.SetInt("CumulativeKillBigMonster", m_CumulativeKillBigMonster);
        }
    }
    /// <summary>
    /// 一局得到的金币.
    /// </summary>
    public int OneBureauGetMoney
    {
        // Per-run coin count; Start resets it, so it covers only the current run.
        get
        {
            m_OneBureauGetMoney = PlayerPrefs.GetInt("OneBureauGetMoney");
            return m_OneBureauGetMoney;
        }
        set
        {
            m_OneBureauGetMoney = value;
            PlayerPrefs.SetInt("OneBureauGetMoney", m_OneBureauGetMoney);
        }
    }
    /// <summary>
    /// 累计得到的金币.
    /// </summary>
    public int CumulativeGetMoney
    {
        // Lifetime coin total under the CumulativeGetMoney key. It is separate from the goldNum
        // key that AchievementControl adds claimed rewards to.
        get
        {
            m_CumulativeGetMoney = PlayerPrefs.GetInt("CumulativeGetMoney");
            return m_CumulativeGetMoney;
        }
        set
        {
            m_CumulativeGetMoney = value;
            PlayerPrefs.SetInt("CumulativeGetMoney", m_CumulativeGetMoney);
        }
    }
    /// <summary>
    /// 累计拾取分数.
    /// </summary>
    public int CumulativePickupFraction
    {
        get
        {
            m_CumulativePickupFraction = PlayerPrefs.GetInt("CumulativePickupFraction");
            return m_CumulativePickupFraction;
        }
        set
        {
            m_CumulativePickupFraction = value;
            PlayerPrefs.SetInt("CumulativePickupFraction", m_CumulativePickupFraction);
        }
    }
    /// <summary>
    /// 累计拾取冲刺.
    /// </summary>
    public int CumulativePickupSprint
    {
        get
        {
            m_CumulativePickupSprint = PlayerPrefs.GetInt("CumulativePickupSprint");
            return m_CumulativePickupSprint;
        }
        set
        {
            m_CumulativePickupSprint = value;
            PlayerPrefs.SetInt("CumulativePickupSprint", m_CumulativePickupSprint);
        }
    }
    /// <summary>
    /// 累计拾取飞行鞋.
    /// </summary>
    public int CumulativePickupFlyingShoes
    {
        get
        {
            m_CumulativePickupFlyingShoes = PlayerPrefs.GetInt("CumulativePickupFlyingShoes");
            return m_CumulativePickupFlyingShoes;
        }
        set
        {
            m_CumulativePickupFlyingShoes = value;
            PlayerPrefs.SetInt("CumulativePickupFlyingShoes", m_CumulativePickupFlyingShoes);
        }
    }
    /// <summary>
    /// 累计拾取无敌.
    /// </summary>
    public int CumulativePickupInvincible
    {
        get
        {
            m_CumulativePickupInvincible = PlayerPrefs.GetInt("CumulativePickupInvincible");
            return m_CumulativePickupInvincible;
        }
        set
        {
            m_CumulativePickupInvincible = value;
            PlayerPrefs.SetInt("CumulativePickupInvincible", m_CumulativePickupInvincible);
        }
    }
    /// <summary>
    /// 累计拾取宝箱.
    /// </summary>
    public int CumulativePickupBox
    {
        // The achievement screen leaves out achievements of type CumulativePickupBox, but this
        // counter is still stored and cleared like the rest.
        get
        {
            m_CumulativePickupBox = PlayerPrefs.GetInt("CumulativePickupBox");
            return m_CumulativePickupBox;
        }
        set
        {
            m_CumulativePickupBox = value;
            PlayerPrefs.SetInt("CumulativePickupBox", m_CumulativePickupBox);
        }
    }
    /// <summary>
    /// 累计开局冲刺.
    /// </summary>
    public int CumulativeUseOpeningRush
    {
        get
        {
            m_CumulativeUseOpeningRush = PlayerPrefs.GetInt("CumulativeUseOpeningRush");
            return m_CumulativeUseOpeningRush;
        }
        set
        {
            m_CumulativeUseOpeningRush = value;
            PlayerPrefs.SetInt("CumulativeUseOpeningRush", m_CumulativeUseOpeningRush);
        }
    }
    /// <summary>
    /// 累计使用保护.
    /// </summary>
    public int CumulativeUseProtection
    {
        get
        {
            m_CumulativeUseProtection = PlayerPrefs.GetInt("CumulativeUseProtection");
            return m_CumulativeUseProtection;
        }
        set
        {
            m_CumulativeUseProtection = value;
            PlayerPrefs.SetInt("CumulativeUseProtection", m_CumulativeUseProtection);
        }
    }
    /// <summary>
    /// 累计使用接力赛.
    /// </summary>
    public int CumulativeUseRelayRace
    {
        get
        {
            m_CumulativeUseRelayRace = PlayerPrefs.GetInt("CumulativeUseRelayRace");
            return m_CumulativeUseRelayRace;
        }
        set
        {
            m_CumulativeUseRelayRace = value;
            PlayerPrefs.SetInt("CumulativeUseRelayRace", m_CumulativeUseRelayRace);
        }
    }
    /// <summary>
    /// 累计使用死亡火箭.
    /// </summary>
    public int CumulativeUseDeadRocket
    {
        get
        {
            m_CumulativeUseDeadRocket = PlayerPrefs.GetInt("CumulativeUseDeadRocket");
            return m_CumulativeUseDeadRocket;
        }
        set
        {
            m_CumulativeUseDeadRocket = value;
            PlayerPrefs.SetInt("CumulativeUseDeadRocket", m_CumulativeUseDeadRocket);
        }
    }
    /// <summary>
    /// 累计攻击次数.
    /// </summary>
    public int CumulativeAttackCount
    {
        // Same read-through pattern. The key text must equal the property name for
        // SetAchievementData and GetAchievementData to reach the same value.
        get
        {
            m_CumulativeAttackCount = PlayerPrefs.GetInt("CumulativeAttackCount");
            return m_CumulativeAttackCount;
        }
        set
        {
            m_CumulativeAttackCount = value;
            PlayerPrefs.SetInt("CumulativeAttackCount", m_CumulativeAttackCount);
        }
    }

    public static void SetAchievementData(string type, int value)
    {
        // Writes any int key directly. For example, SetAchievementData("CumulativeAttackCount", 5)
        // makes the next read of CumulativeAttackCount return 5.
        PlayerPrefs.SetInt(type, value);
    }

    public static int GetAchievementData(string type)
    {
        // Returns 0 for a key that has never been set, the same as the property getters.
        return PlayerPrefs.GetInt(type);
    }
    #endregion

}
