/// <summary>
/// 成就
/// </summary>
public class Achievement
{
    public string m_AchievementName;//成就名称
    public AchievementType m_AchievementType;//成就类型
    public int m_TargetCount;//目标数量
    public int m_Reward;//奖励金币
    public int m_Markup;//标识
    public int m_Level;//等级
    public int m_IsOk;//是否完成
    public int m_IsReceive;//是否领取
}
