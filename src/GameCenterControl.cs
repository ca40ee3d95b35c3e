/*
 * Connects the game to the Unity Social API for leaderboards and achievements. At start it hooks
 * the leaderboard button, begins authentication and reads the stored best score from PlayerPrefs
 * key "high". A successful authentication starts loads of friends, achievements and achievement
 * descriptions, whose callbacks only iterate or log. A button click re-reads "high", reports it to
 * the leaderboard with ID "Score" and opens the leaderboard UI. Every public report or show method
 * checks Social.localUser.authenticated first and does nothing otherwise.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
/**
 * 类名:GameCenterControl
 * 
 * 作用:连接={苹果游戏中心}管理排行榜积分,成就数据
 * 
 * */
public class GameCenterControl : MonoBehaviour
{
    //玩家当前积分
    public int m_Score = 0;
    public GameObject m_LeaderboardButton;

    void Start()
    {
        // The button must be assigned in the inspector; += keeps any click handler already
        // registered on it.
        UIEventListener.Get(m_LeaderboardButton).onClick += UploadScore;
        //启动游戏自动登录Game Center
        Social.localUser.Authenticate(HandleAuthenticated);

        // PlayerPrefs.GetInt returns 0 when "high" was never saved, so a fresh install starts at
        // score 0.
        m_Score = PlayerPrefs.GetInt("high");
    }

    /**
     * 处理排行榜记录的上传
     * */
    void UploadScore( GameObject go )
    {
        // Re-read on every click so a record saved by the results screen after Start is the one
        // uploaded.
        m_Score = PlayerPrefs.GetInt("high");
        //判断用户是否登录苹果游戏中心,如果登录则直接上传积分记录
        if (Social.localUser.authenticated)
        {
            Debug.Log("上传积分记录:" + m_Score);
            //第一个参数:是游戏中心的排行榜ID
            //第二个参数:积分记录
            ReportScore("Score", m_Score);
            ShowLeaderboard();
            //如果没有登录则登录游戏中心
        }
        else
        {
            //重新请求登录游戏中心
            Social.localUser.Authenticate(HandleAuthenticated);
            Debug.Log("上传积分记录:" + m_Score);
            //第一个参数:是游戏中心的排行榜ID
            //第二个参数:积分记录
            ReportScore("Score", m_Score);
            ShowLeaderboard();
        }
    }

    /**
     * 处理登录游戏中心
     * */
    void HandleAuthenticated(bool success)
    {
        //判断登录成功
        if (success)
        {
            //加载好友
            Social.localUser.LoadFriends(HandleFriendsLoaded);
            //加载成就记录
            Social.LoadAchievements(HandleAchievementsLoaded);
            //加载所有的成就描述
            Social.LoadAchievementDescriptions(HandleAchievementDescriptionsLoaded);
        }
    }

    void HandleFriendsLoaded(bool success)
    {
        foreach (IUserProfile friend in Social.localUser.friends)
        {
        }
    }


    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        foreach (IAchievement achievement in achievements)
            Debug.Log("*   achievement = " + achievement.ToString());
    }

    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
        {
        }
    }

    //直接解锁成就公用方法
    public void ReportProgress(string achievementId, double progress)
    {
        // The progress value is passed to Social.ReportProgress unchanged; when not authenticated
        // the call is silently dropped.
        if (Social.localUser.authenticated)
        {
            // Report progress to Game Center;
            Social.ReportProgress(achievementId, progress, HandleProgressReported);
        }
    }

    void HandleProgressReported(bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
    }
    /**
     * 显示成就页面公用方法
     * */
    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
    /**
     * 提交记录到指定排行榜公用方法
     * leaderboardId:排行榜id号
     * score:记录
     * */
    public void ReportScore(string leaderboardId, long score)
    {
        //判断是否登录Game Center
        if (Social.localUser.authenticated)
        {
            //提交记录到指定排行榜
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
        }
    }

    /// <summary>
    /// Callback for Social.ReportScore; it only logs the outcome and does not retry.
    /// </summary>
    public void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: 处理记录上传success = " + success);
    }

    //显示排行榜
    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
