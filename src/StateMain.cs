/*
 * Holds game-wide values as static fields and constants, so any script can read or write them
 * without an instance or scene reference. Because they are static, the mutable fields keep their
 * values across scene loads until code assigns them, and their initialisers run once per domain
 * load. The show* constants number screen states from 1 to 8.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StateMain : MonoBehaviour {

	public static bool GameOverP=false;

    // 游戏当前状态显示 待于说明显示
    public const int showLogo = 1;
    public const int showMain = 2;
    public const int showMyInfo = 3;
    public const int showSeting = 4;
    public const int showShop = 5;
    public const int showGameover = 6;
    public const int showBuyProp = 7;
    public const int showRightUp = 8;

    // 游戏当前状态
    public static bool OnGame = false;

    /// <summary>
    /// SkillCanUse animates while either OnGame or OnDeath is true.
    /// </summary>
    public static bool OnDeath = false;

    public static bool GameReady = false;
    public static bool isShoot = true;
    public static bool ProductionCan = false;
    public static bool UseScere3 = false;
    public static bool RushCan = false;
    public static bool isMusic = true;

    // 金币和分数
    public static int CurDistance = 0;
    public static int CurGold = 0;
    public static int CurScore = 0;
    public static int HighScore = 0;
    public static int CoinNum = 0;
    public static int ScoreNum = 0;

    // 当前地图速度
    public static int MapSpeed = 12; // 整数

    public static int MapSpeedMo = 12;
    public static int MapHitSpeed = 1;

    public static RandomPropsT myRP = null;


    public const float FreakSpeedS = 3f;
    public const float FreakSpeedM = 2.5f;
    public const float FreakSpeedB = 2f;
    public const float FreakNum = 2f;
    public static int shaguai = 0;

    /// <summary>
    /// Fixed at 100 entries, and each entry reads 0.0 until written.
    /// </summary>
    public static double[] ExpJin = new double[100];

    public static float GameM = 0;

    // 特地游戏速度参数说明
    public const double GameStartTime = 0;
    public const double GameEndTime = 0;
    public const float PlearSpeed = 0;
    public static float SkillPower = 0;
    public const int PlayerLv = 0;
    public const int PlayerMaxLv = 99;
    public const float CoinAdd = 0;
    public const float ScoreAdd = 0;

    public const int Rush = 5;
    public const int Fast = 5;
    public const int Big = 5;
    public const int Scere3 = 5;
    public const int heartNum = 0;
    public const int goldNum = 0;

    public const float RushLvAdd = 0.2f;
    public const float BigLvAdd = 0.2f;
    public const float Scere3LvAdd = 0.2f;

    public static int Super = 0;
    /// <summary>
    /// ArrayList stores elements as object, so readers must cast them. Both lists are static and
    /// shared by every script that touches them.
    /// </summary>
    public static ArrayList MonsterList = new ArrayList();

    public static List<RandomPropsT> rps = new List<RandomPropsT>();

    public static float OnGameScore = 0;
}
