/*
 * Controls the player character during a run. Each frame it reads tilt, or the horizontal axis off
 * mobile, to move the character sideways within a clamped lane. At run start it spends a stored
 * start item (flying boost or shield) held in PlayerPrefs. Trigger collisions either destroy
 * enemies and obstacles for coins or cost a blood point, and pickups grant triple score, a shield
 * or a rush. StateMain.Super is a shared invulnerability counter: each effect increments it when
 * it starts and decrements it when it ends. Losing all blood or hitting a large barricade calls
 * GameOver, which tries a death rush first and then a revive panel with a countdown.
 */
using UnityEngine;
using System.Collections;

public class PlayerDeath : MonoBehaviour {
    private AudioControl AS;
    public AudioSource audioProps;
    /// <summary>
    /// Seconds a start flight or death rush lasts; it is overwritten before each use with 3.33, 8
    /// or the reward item's value divided by 30.
    /// </summary>
    private float flyTime = 8f;
    private float pbTime = 3f;
    public UIAtlas prefab;
    public UILabel heartNum;
    public GameObject revivePanel;
    public GameObject SpriteHeart;
    public GameObject wudi;
    public GameObject glint;
    public GameObject shield;
    public GameObject rushCanUse;
    public GameObject btnRushV;
    public GameObject skillOver;
    public GameObject speedLine;
    public GameObject ShouJi;
    public GameObject ShouJiD;
    public UILabel TimeDaoLabel;
    public UISprite bloodHit;

    private PigShoot ps;

    private GameObject aGlibt;

    private GameObject aShield;

    private GameObject aSkillOver;

    /// <summary>
    /// Hearts charged for the nth revive, indexed by howToUse; Start fills it as 1, 2, 4, 4, 6.
    /// </summary>
    private int[] heartCosts = new int[5];

    /// <summary>
    /// Starts at -1. UseHeart increments it before indexing, so the first revive costs
    /// heartCosts[0]; once it reaches 4, the next death loads scene 3 instead.
    /// </summary>
    private int howToUse = -1;

    /// <summary>
    /// 0 lets the next death use a death rush; DeathRushKO and UseDeathRunDone set it to 2, after
    /// which GameOver goes straight to the revive panel.
    /// </summary>
    private int gameOverNum = 0;

    /// <summary>
    /// Seconds left on the revive countdown; UseHeart resets it to 5 and TimeDao counts it down.
    /// </summary>
    private int timeOver = 5;

    private int now3 = 0;

    /// <summary>
    /// Map speed written into StateMain.MapSpeed while any rush is active.
    /// </summary>
    private int rushSpeed = 30;

    /// <summary>
    /// Hit points, set from the level as playLv/10+2; for example level 25 gives 25/10+2 = 4.
    /// </summary>
    private int blood;

    private bool skill1 = false;

    private bool skill2 = false;

    /// <summary>
    /// True while a shield from a stored Protect or a shield reward item is still waiting to be
    /// applied; it is cleared once the shield is applied.
    /// </summary>
    private bool startFH = true;

    public float m_Speed = 0.5f;

    /// <summary>
    /// OnTriggerStay against UNBarricades clears it, which blocks the next sideways move in Update;
    /// Update then sets it true again.
    /// </summary>
    private bool canMove = true;

    private float useTime;

    private MapControl MC;
    //血量控制类
    public HPControl m_HPControl;

    //人物行动
    private GirlRun GR;

    private HitCountControl hit;
    //定义用来暂时存储当前坐标的变量
    private Vector3 v3;
    //道具类型
    private PropType m_PropType;
    //打到飞屿魔法石粉会出现的粉末
    public GameObject m_DranoVexMagicPoof;
    //免死赠送则提示
    public UILabel m_SMZFTip;
    //横轴移动系数
    public float m_AccelerationX;
    //纵轴移动系数
    public float m_AccelerationY;
    //成就信息
    private AchievementSituation achievementSituation;
    //震动是否停止
    public int m_IsStopSharke;
	public GameObject hair;
	
	
	public GameObject body;
	public GameObject bodydown;
	public GameObject shose;
	public GameObject face;
	
	
    private void HideSMZF() {
        m_SMZFTip.text = string.Empty;
    }
	// Use this for initialization
	void Start () {
        // With no hearts stored, the revive heart button is greyed and its collider disabled, so
        // it cannot be clicked.
        if (PlayerPrefs.GetInt("heartNum") <= 0) {
            SpriteHeart.transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            SpriteHeart.collider.enabled = false;
        }
        else {
            SpriteHeart.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
            SpriteHeart.collider.enabled = true;
        }
        int goldNumP = PlayerPrefs.GetInt("goldNum");
        int heartNumP = PlayerPrefs.GetInt("heartNum");
        // Negative stored gold or heart counts are clamped back to zero.
        if (goldNumP <= 0) {
            PlayerPrefs.SetInt("goldNum", 0);
        }
        if (heartNumP <= 0) {
            PlayerPrefs.SetInt("heartNum", 0);
        }
        // Shows the SMZF tip, which HideSMZF clears three seconds later.
        m_SMZFTip.text = PlayerPrefs.GetString("SMZF");
        Invoke("HideSMZF", 3f);
        ShouJi.SetActive(false);
        hit = FindObjectOfType<HitCountControl>();
        // These lookups by tag and name need the objects to exist in the scene; otherwise
        // GetComponent is called on null and throws.
        achievementSituation = GameObject.FindGameObjectWithTag("AchievementSituation").GetComponent<AchievementSituation>();
        ps = GameObject.Find("project").GetComponent<PigShoot>();
        AS = GameObject.Find("Audios").GetComponent<AudioControl>();
        GR = GameObject.Find("Gril002Use").GetComponent<GirlRun>();
        MC = GameObject.Find("Maps").GetComponent<MapControl>();
        // Blood uses integer division; for example level 9 gives 0+2 = 2 points.
        blood = (PlayerPrefs.GetInt("playLv")/10) + 2;
        m_HPControl.UpdateBlood(blood);
         speedLine.SetActive(false);

        heartCosts[0] = 1;
        heartCosts[1] = 2;
        heartCosts[2] = 4;
        heartCosts[3] = 4;
        heartCosts[4] = 6;

         wudi.SetActive(false);

        // Plain assignment replaces any click handler already on the heart button, while the rush
        // button below has its handler added with +=.
        UIEventListener.Get(SpriteHeart).onClick = UseHeartDone;

       UIEventListener.Get(btnRushV).onClick += RushCanUse;


        revivePanel.SetActive(false);
        //Protect护盾
        if (PlayerPrefs.GetInt("Protect") > 0 || (StateMain.myRP != null && StateMain.myRP.itemType == "shield"))
        {
            // The pending shield is consumed in Update once StateMain.GameReady is set, or after
            // the start flight in StartFlyKO.
            startFH = true;
        }
        else
        {
            startFH = false;
        }

	}
    /// <summary>
    /// 光效操作方法
    /// </summary>
    /// <param name="go"></param>
    private void AddGlint(GameObject go)
    {
        aGlibt = Instantiate(glint, go.transform.position, go.transform.rotation) as GameObject;
        aGlibt.transform.parent = go.transform;
        aGlibt.transform.localScale = new Vector3(0.58f, 0.46f, 1f);
    }
    private void AddRushCan(GameObject go)
    {
        // aGlibt is shared with AddGlint and RemoveGlint. This null check stops Update from
        // spawning a new rush glow every frame while RushCan stays true; after RemoveGlint
        // destroys the glow, Unity's null comparison reports it as null.
        if (aGlibt == null)
        {
            aGlibt = Instantiate(rushCanUse, go.transform.position, go.transform.rotation) as GameObject;
            aGlibt.transform.parent = go.transform;
            aGlibt.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
    private void AddShield()
    {
        if (aShield == null)
        {
            // The shield is placed 1.1 above the player and parented to it. It is named "shield"
            // because the collision handlers test aShield.name to decide whether a hit consumes
            // it.
            aShield = Instantiate(shield, new Vector3(transform.position.x, transform.position.y + 1.1f, transform.position.z - 0.1f), transform.rotation) as GameObject;
            aShield.transform.parent = transform;
            aShield.transform.localEulerAngles = new Vector3(31, 0, 0);
            aShield.transform.localScale = new Vector3(0.1f,0.1f,0.1f );
            aShield.name = "shield";
        }
    }
    private void RemoveGlint()
    {
        if (aGlibt != null)
        {
            Destroy(aGlibt);
        }
    }
    private void RemoveGlintb()
    {
        if (aShield != null)
        {
            Destroy(aShield);
        }
    }
    /// <summary>
    /// 隐藏手机晃动提示
    /// </summary>
    private void HideMobile()
    {
        // Runs three seconds after the first input in guide stage 10 and hides the tilt hint.
        hit.ShowCpmboSprite(5);
        ShouJi.SetActive(false);
        ShouJiD.SetActive(false);
    }
    /// <summary>
    /// 添加操作提升后的光圈效果，显示操作完成
    /// </summary>
    /// <param name="go"></param>
    private void AddSkillOverSprite(GameObject go) {
        aSkillOver = Instantiate(skillOver, go.transform.position, go.transform.rotation) as GameObject;
        aSkillOver.transform.parent = go.transform.parent;
        aSkillOver.transform.localScale = new Vector3(1.8f, 2f, 1f);
    }


	// Update is called once per frame
    void Update()
    {
        //加速度赋值
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On mobile, tilt drives both axes. Elsewhere only X comes from the Horizontal axis,
            // and m_AccelerationY keeps its last value.
            m_AccelerationX = Input.acceleration.x;
            m_AccelerationY = Input.acceleration.y;
        }
        else
        {
            m_AccelerationX = Input.GetAxis("Horizontal");
        }
        //提示去晃动
        if (m_AccelerationX != 0 && PlayerPrefs.GetInt("IsOKNewbieGuide") == 10)
        {
            // Guide stage 10 ends at the first nonzero input: the game starts and the stage moves
            // to 11, so this block runs only once.
            Invoke("HideMobile", 3f);
            StateMain.OnGame = true;
            PlayerPrefs.SetInt("IsOKNewbieGuide", 11);
        }
        if (StateMain.OnGame)
        {
            //下面是横轴移动控件
            v3 = gameObject.transform.localPosition;
            // The move is input × deltaTime × m_Speed; for example a tilt of 0.5 at 60 fps with
            // speed 0.5 moves about 0.0042 per frame.
            v3.x += m_AccelerationX * Time.deltaTime * m_Speed;
            //控制人物横轴
            if (gameObject.transform.localPosition.x >= -1.71 && gameObject.transform.localPosition.x <= 1.61 && canMove)
            {
                // The target position is clamped to [-1.7, 1.6]. The outer check uses slightly
                // wider bounds, so a clamped position still passes it on the next frame.
                if (v3.x >= 1.6)
                {
                    v3.x = 1.6f;
                }
                if (v3.x <= -1.7)
                {
                    v3.x = -1.7f;
                }
                gameObject.transform.localPosition = v3;
            }
            canMove = true;
            //新手引导
           if (PlayerPrefs.GetInt("IsOKNewbieGuide") == 4 && StateMain.GameM > 20)
            {
                // In guide stage 4, once GameM exceeds 20, the tilt hint is shown and the stage
                // becomes 10, which the input check above waits for.
                ShouJi.SetActive(true);
                ShouJiD.GetComponent<UISprite>().spriteName = "z";
                ShouJiD.transform.localPosition = new Vector3(-546, 1230, ShouJi.transform.position.z);
                PlayerPrefs.SetInt("IsOKNewbieGuide", 10);
            }
        }
        //出发时就使用冲刺火箭
        if (StateMain.GameReady)
        {
            // The start choice is handled once, in this order: reward fly item, stored Fly, reward
            // shield, stored Protect, plain start. GameReady is cleared afterwards so the block
            // does not repeat.
            if (StateMain.myRP != null && StateMain.myRP.itemType == "fly")
            {
                // The reward fly lasts 3.33 s and costs no stored item; a stored Fly lasts 8 s and
                // is decremented. After a flight, startFH may still be set, and StartFlyKO then
                // applies the pending shield.
                flyTime = 3.33f;
                UseStartFlyDone();
            }
            else if (PlayerPrefs.GetInt("Fly") > 0)
            {
                PlayerPrefs.SetInt("Fly", PlayerPrefs.GetInt("Fly") - 1);
                flyTime = 8f;
                UseStartFlyDone();
            }
            else if (StateMain.myRP != null && StateMain.myRP.itemType == "shield" && startFH)
            {
                // A shield from the reward item is not deducted from PlayerPrefs, unlike the
                // stored Protect shield below.
                StateMain.OnGame = true;
                StateMain.Super++;
                print("加 防护罩 2" + StateMain.Super);
                startFH = false;
                AddShield();
            }
            //双防护罩
            else if (PlayerPrefs.GetInt("Protect") > 0 && startFH)
            {
                PlayerPrefs.SetInt("Protect", PlayerPrefs.GetInt("Protect") - 1);
                StateMain.OnGame = true;
                StateMain.Super++;
                print("加 防护罩" + StateMain.Super);
                startFH = false;
                AddShield();
            }
            else
            {
                StateMain.OnGame = true;
                startFH = false;
            }
            StateMain.GameReady = false;
        }
        //发射魔法弹光效
        if (StateMain.RushCan)
        {
            AddRushCan(btnRushV);
        }
        // The keyboard keys G, X and F trigger game over, the hit flash and a rush directly.
        if (Input.GetKeyDown(KeyCode.G))
        {
            print(" 按下G");
            GameOver();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
        	viewBloodHit();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            Rush();
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag == "UNBarricades" || col.transform.tag == "Barricades") {
            canMove = true;
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (col.transform.tag == "UNBarricades")
        {
            canMove = false;
            // While the post-revive blink is running (linging is invoked), passing through an
            // UNBarricades object destroys its parent and drops three coins.
            if (IsInvoking("linging"))
            {
                ps.coinNum = 3;
                ps.madeACoin(col.transform.position);
                Destroy(col.transform.parent.gameObject);
            }
        }
    }
    /// <summary>
    /// 敌人碰撞，
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col) {
        if (col.tag == "bullet") {
            return;
        }
        //与子弹相关的碰撞
        if (col.transform.tag == "enemyL" || col.transform.tag == "enemyM" ||
            col.transform.tag == "enemyS" || col.transform.tag == "enemyF") {
            //无敌的时候碰到怪后怪展示死亡动画
            hit.m_HitCount++;
            hit.ShowAttackTimes();
            // Super above zero means invulnerable: the monster is destroyed and drops five coins.
            // If the shield is the only source (Super exactly 1), the hit also uses it up through
            // UseSuperMan.
            if (StateMain.Super > 0)
            {
                if ( aShield != null && aShield.name == "shield" && StateMain.Super == 1) {
                    print("消除无敌状态 xiaochuwudi");
                    StartCoroutine(UseSuperMan(0f));
                }
                StateMain.MonsterList.Remove(col.gameObject);
                StartCoroutine(TriggerDestory(col.gameObject));
                ps.coinNum = 5;
                ps.madeACoin(col.transform.position);
                AS.PlaySound(col.transform.tag);
            }
            else {
                // Without invulnerability the hit costs one blood point, flashes red, stops the
                // map and shakes the camera; at zero blood GameOver runs.
                blood--;
                //添加受击提示
                viewBloodHit();
                m_HPControl.UpdateBlood(blood);
                MC.mapSpeed = 0;
                AS.PlaySoundGirl();
                if (blood <= 0)
                {
                    GameOver();
                }
                CameraShake();
            }
            StateMain.MonsterList.Remove(col.gameObject);
            StartCoroutine(TriggerDestory(col.gameObject));
            return;
        }
        //与障碍物相关的碰撞
        if ("BarricadesSmall" == col.transform.tag || col.transform.tag == "Barricades") {
            // During the death rush (wudi), the rocket, or the blink, any barricade is destroyed
            // with a poof and three coins; the return skips all damage.
            if (wudi.active || GR.huojian.active || IsInvoking("linging")) {
                GameObject poof = Instantiate(m_DranoVexMagicPoof) as GameObject;
                poof.transform.localPosition = col.gameObject.transform.position;
                ps.coinNum = 3;
                ps.madeACoin(col.transform.position);
                Destroy(col.gameObject);
                return;
            }
        }
        // A large barricade ends the run even with Super above zero: it removes one count and the
        // shield, then calls GameOver.
        if (col.transform.tag == "Barricades") {
            if (StateMain.Super >= 1)
            {
                StateMain.Super--;
            }
            print("减  防护罩 _ _ 因为死亡 " + StateMain.Super);
            Invoke("RemoveGlintb",0f);
            GameOver();
            CameraShake();
        }
        else if ("BarricadesSmall" == col.transform.tag) {
            //雷达碰撞小障碍处理
            if (aShield != null && aShield.name == "shield" && StateMain.Super == 1)
            {
                // A small barricade is absorbed only when the shield is the sole Super source;
                // otherwise it costs blood just like an enemy hit.
                StartCoroutine(UseSuperMan(0f));
                ps.coinNum = 5;
                ps.madeACoin(col.transform.position);
            }
            else {
                blood--;
                viewBloodHit();
                m_HPControl.UpdateBlood(blood);
                MC.mapSpeed = 0;
                AS.PlaySoundGirl();
                if (blood <= 0)
                {
                    GameOver();
                }
                CameraShake();
                GameObject poof = Instantiate(m_DranoVexMagicPoof) as GameObject;
                poof.transform.localPosition = col.gameObject.transform.position;
            }
            StartCoroutine(TriggerDestory(col.gameObject));
        }
        else {
            // Pickups need an object tagged AudioGetProp. A Magnet collision does nothing here,
            // and unknown tags are ignored.
            AudioSource getPropAudio = GameObject.FindGameObjectWithTag("AudioGetProp").GetComponent<AudioSource>();
            switch (col.tag) {
                case "Magnet":
                break;
                case "Star":
                getPropAudio.Play();
                // Achievement counters only increase when the current random achievement set
                // contains that key.
                if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativePickupFraction"))
                {
                    achievementSituation.CumulativePickupFraction++;
                }

                StartCoroutine(TriggerDestory(col.gameObject));
                m_PropType = PropType.Star;
                StateMain.UseScere3 = true;
                // Triple score lasts 5 + 0.2·playLv seconds, and the pickup adds 10·(1 +
                // 0.1·playLv) score; for example level 10 gives 7 s and 20 points.
                useTime = PlayerPrefs.GetInt("playLv") * 0.2f + 5f;
                StartCoroutine(UseScere(useTime));
                StateMain.OnGameScore += 10f*(1f + PlayerPrefs.GetInt("playLv") * 0.1f);
                print("  三倍 " + useTime);
                break;
                case "Superman":
                getPropAudio.Play();
                  if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeUseProtection"))
                 {
                     achievementSituation.CumulativeUseProtection++;
                 }

                StartCoroutine(TriggerDestory(col.gameObject));
                // A shield pickup made while a shield already exists is destroyed with no further
                // effect, so Super is never raised twice by shields.
                if (aShield != null && aShield.name == "shield")
                {

                }
                else
                {
                    m_PropType = PropType.Superman;
                    StateMain.Super++;
                    print("加 防护罩"+ StateMain.Super);
                    StateMain.OnGameScore += 10f * (1f + PlayerPrefs.GetInt("playLv") * 0.1f);
                    AddShield();

                }
                break;
                case "Vehicles":
                getPropAudio.Play();
                if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativePickupFlyingShoes"))
                {
                    achievementSituation.CumulativePickupFlyingShoes++;
                }
                StartCoroutine(TriggerDestory(col.gameObject));
                m_PropType = PropType.Vehicles;
                StateMain.OnGameScore += 10f * (1f + PlayerPrefs.GetInt("playLv") * 0.1f);
                Rush();
                break;
            }
        }
    }
    /// <summary>
    /// 摧毁物体,播放声音 
    /// </summary>
    /// <param name="gb"></param>
    /// <returns></returns>
    IEnumerator TriggerDestory(GameObject gb)
    {
        // The object is destroyed at once; the zero wait only ends the coroutine.
        Destroy(gb.gameObject);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// 关闭装备操作
    /// </summary>
    /// <param name="myTime"></param>
    /// <returns></returns>
    IEnumerator UseScere(float myTime) {
        print("  yongguode shijian " + myTime);
        yield return new WaitForSeconds(myTime);
        // GameOver also stops this timer through StopAllCoroutines and clears UseScere3 itself.
        StateMain.UseScere3 = false;
    }
    IEnumerator UseSuperMan(float myTime)
    {
        print("想要消除无敌状态");
        yield return new WaitForSeconds(0f);
        // The decrement is guarded so Super never drops below zero, and then the shield object is
        // destroyed.
        if (StateMain.Super >=1) {
            StateMain.Super--;
        }
        print("减  防护罩" + StateMain.Super);
        RemoveGlintb();
    }
    void TimeStandsStill()
    {
        StateMain.MapSpeed = 0;
    }
    void UnTimeStandsStill()
    {
        // MapSpeedMo holds the normal scrolling speed that rushes and pauses return to.
        StateMain.MapSpeed = StateMain.MapSpeedMo;
    }
    /// <summary>
    /// 游戏结束<碰到障碍物后推到主页面><死亡冲刺><闪电火箭><使用钻石继续游戏>则呼叫当前方法
    /// </summary>
    void GameOver()
    {
    	//判断当前玩家使用新手引导的阶段：如果当前阶段是冲刺火箭则GameOver后自动变化跳过新手引导
        int curState = PlayerPrefs.GetInt("IsOKNewbieGuide");
        // Any guide stage other than 7 is reset to 3 when the player dies.
        if (curState != 7) {
	        Debug.Log("当前状态："+curState);
	        PlayerPrefs.SetInt("IsOKNewbieGuide", 3);
    	}
    	Debug.Log("当前状态："+curState);
        print(" 执行中。。。。。。。。。。。。");
        // Stops pending flight, death-rush, shield and triple-score coroutines on this component;
        // Invoke-based timers such as the blink keep running.
        StopAllCoroutines();
        StateMain.UseScere3 = false;
       
        GR.Lose();
        StateMain.OnGame = false;
        StateMain.OnDeath = true;
        // On the first death, the order is a reward deadFly item (value/30 seconds, so 240 gives 8
        // s), then a stored DeathRush, then the revive panel. When gameOverNum is 2 only the
        // revive panel opens, and any other value stops after the lose animation.
        if (gameOverNum == 0)
        {
            if (StateMain.myRP != null && StateMain.myRP.itemType == "deadFly")
            {
                flyTime = StateMain.myRP.value/30f;
                UseDeathRushDone();
            }
            //使用死亡冲刺火箭
            else if (PlayerPrefs.GetInt("DeathRush") > 0)
            {
                PlayerPrefs.SetInt("DeathRush", PlayerPrefs.GetInt("DeathRush") - 1);
                flyTime = 8f;
                UseDeathRushDone();
            }
            else
            {
                UseHeart();
            }
        }
        else if (gameOverNum == 2) {
            UseHeart();
        }
    }
    /// <summary>
    /// 使用死亡冲刺火箭
    /// </summary>
    private void UseDeathRushDone() {
        if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeUseDeadRocket"))
        {
            achievementSituation.CumulativeUseDeadRocket++;
        }

        if (StateMain.isMusic) {
            audioProps.Play();
        }
        // wudi marks death-rush invulnerability, which the barricade handler checks.
        wudi.SetActive(true);
        skill1 = false;
        RemoveGlint();
        print("确定使用死亡冲刺");
        GR.reinstate();
        StateMain.OnGame = true;
        StateMain.OnDeath = false;
        StateMain.Super++;
        StateMain.isShoot = false;
        print("加 死亡冲刺完成" + StateMain.Super);
        UnTimeStandsStill();
        // The death rush runs at rush speed; DeathRushKO ends it after flyTime and calls GameOver
        // again with gameOverNum set to 2.
        StateMain.MapSpeed = rushSpeed;
        print(StateMain.MapSpeed);
        StartCoroutine(DeathRushKO());
    }
    /// <summary>
    /// 使用车火箭Done
    /// </summary>
    private void Rush()
    {
        // An active speed line means a rush is already running; returning early keeps Super from
        // being raised twice and stops a second timer from starting.
        if (speedLine.active) {
            return;
        }
        if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativePickupSprint"))
        {
            achievementSituation.CumulativePickupSprint++;
        }

        // A rush lasts 5 + 0.2·playLv seconds; for example level 10 gives 7 s.
        float bonusTime = PlayerPrefs.GetInt("playLv") * 0.2f;
        StateMain.Super++;
        StateMain.isShoot = false;
        print("加  Rush" + StateMain.Super);
        GR.Fly();
        StateMain.MapSpeed = rushSpeed;
        speedLine.SetActive(true);
        StartCoroutine(StartFlyKO(5f + bonusTime));
    }
    /// <summary>
    /// 发光效果
    /// </summary>
    /// <param name="btn"></param>
    void RushCanUse(GameObject btn)
    {
        // Fires only when the skill is charged and the game is running. It spends the charge,
        // removes the glow and calls MC.Big4Pro; in guide stage 6 it also schedules thatOne 3.5 s
        // later.
        if (StateMain.RushCan && StateMain.OnGame == true)
        {
            StateMain.RushCan = false;
            StateMain.SkillPower = 0;
            RemoveGlint();
            MC.Big4Pro();
            AS.PlayMaxSkillSound();
            if (PlayerPrefs.GetInt("IsOKNewbieGuide") == 6) {
                Invoke("thatOne",3.5f);
            }
        }
    }
    void thatOne()
    {
        NewbieGuide NG = GameObject.Find("NewbieGuide").GetComponent<NewbieGuide>();
        NG.lastNext();
    }
    void StopSharke()
    {
        // Counts the calls made through a repeating Invoke and cancels the repeat once the count
        // reaches 25.
        m_IsStopSharke++;

        iTween.ShakePosition(UnityEngine.Camera.main.gameObject, new Vector3(0.05f,0.05f,0), 0.8f);
        if (m_IsStopSharke >= 25)
        {
            CancelInvoke("StopSharke");
        }
    }
    /// <summary>
    /// 使用开场闪电火箭Done
    /// </summary>
    void UseStartFlyDone()
    {
        if (achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeUseOpeningRush"))
        {
            achievementSituation.CumulativeUseOpeningRush++;
        }

        if (StateMain.isMusic) {
            audioProps.Play();
        }
        // Same flow as Rush, but the duration comes from flyTime and there is no check for an
        // active speed line.
        StateMain.MapSpeed = rushSpeed;
        StateMain.OnGame = true;
        StateMain.OnDeath = false;
        GR.Fly();
        StateMain.Super++;
        StateMain.isShoot = false;
        print("加  飞行" + StateMain.Super);
        speedLine.SetActive(true);
        StartCoroutine(StartFlyKO(flyTime));
    }
    /// <summary>
    ///使用开场火箭
    /// </summary>
    /// <param name="timeNum"></param>
    /// <returns></returns>
    IEnumerator StartFlyKO(float timeNum)
    {
        yield return new WaitForSeconds(timeNum);
        // When the flight ends: normal speed returns, one Super count is removed, shooting is
        // re-enabled, and Super5 starts a 3-second blink.
        StateMain.MapSpeed = StateMain.MapSpeedMo;
        GR.reinstate();
        if (StateMain.Super >= 1)
        {
            StateMain.Super--;
        }
        StateMain.isShoot = true;
        print("减  飞行_ Rush" + StateMain.Super);
        speedLine.SetActive(false);
        Super5();
        if (startFH == true)
        { //双防护罩
            if (StateMain.myRP == null || StateMain.myRP.itemType != "shield")
            {
                // A pending shield left by the start flight is applied now; the stored Protect
                // count is only reduced when the shield did not come from the reward item.
                PlayerPrefs.SetInt("Protect", PlayerPrefs.GetInt("Protect") - 1);
            }
            StateMain.OnGame = true;
            StateMain.Super++;
            print("加 防护罩" + StateMain.Super);
            startFH = false;
            AddShield();
        }
    }

    /// <summary>
    ///死亡冲刺KO<一瞬间的火箭结束>
    /// </summary>
    /// <returns></returns>
    IEnumerator DeathRushKO()
    {
        print("dengdai paowanzhihou");
        // flyTime is read when this wait starts, so the value UseDeathRushDone set before starting
        // the coroutine is the one used.
        yield return new WaitForSeconds(flyTime);
        StateMain.MapSpeed = StateMain.MapSpeedMo;
        wudi.SetActive(false);
        if (StateMain.Super >= 1)
        {
            StateMain.Super--;
        }
        print("减  死亡冲刺结束" + StateMain.Super);
        gameOverNum = 2;
        GameOver();
    }
    /// <summary>
    /// 进入极限移动状态
    /// </summary>
    void UseDeathRun()
    {
        skill1 = false;
        skill2 = true;
        print("是否使用极限奔跑");
    }
    /// <summary>
    /// 使用死亡玩家则继续游戏
    /// </summary>
    void UseDeathRunDone(GameObject btn)
    {
        if (StateMain.isMusic) {
            audioProps.Play();
        }
        skill2 = false;
        RemoveGlint();
        GR.reinstate();
        UnTimeStandsStill();
        // Blood is restored from the level, a later death goes straight to the revive panel, one
        // DeathRun is deducted, and Super5 adds the blink.
        blood = (PlayerPrefs.GetInt("playLv")/10) + 2;

        StateMain.OnGame = true;
        StateMain.OnDeath = false;
    
     
        blood = (PlayerPrefs.GetInt("playLv")/10) + 2;
        m_HPControl.UpdateBlood (blood);
        gameOverNum = 2;
        Super5();
        PlayerPrefs.SetInt("DeathRun", PlayerPrefs.GetInt("DeathRun") - 1);
    }

    void UseHeart()
    {
        // With howToUse at 4, all five revive costs have been used, so the next death loads scene
        // 3.
        if (howToUse >= 4)
        {
            Application.LoadLevel(3);
        }
        else
        {
            howToUse++;
            // The label shows this revive's cost; for example the second death shows 2.
            heartNum.text = heartCosts[howToUse] + string.Empty;
            revivePanel.SetActive(true);
            int curState = PlayerPrefs.GetInt("IsOKNewbieGuide");
            if (curState != 7)
            {
                SpriteHeart.GetComponent<UIButton>().collider.enabled = false;
                SpriteHeart.GetComponent<UIButton>().UpdateColor(false, false);
            }
            timeOver = 5;
            // TimeDao fires every second, starting after one second.
            InvokeRepeating("TimeDao", 1f, 1f);
        }
    }

    void TimeDao()
    {
        // Starting from 5, the label reads 4, 3, 2, 1, and at 0 scene 3 loads, about five seconds
        // after the panel opens.
        timeOver--;

        if (timeOver < 1)
        {
            Application.LoadLevel(3);
        }
        else {
            AS.PlayCountDown();
            TimeDaoLabel.text = timeOver.ToString();
        }
    }

    void TimeDaoInGame()
    {
        // Same countdown as TimeDao, but nothing happens when it reaches zero.
        timeOver--;

        if (timeOver < 1)
        {
        }
        else
        {
            AS.PlayCountDown();
            TimeDaoLabel.text = timeOver.ToString();
        }
    }

    void UseHeartDone(GameObject btn)
    {
        // The countdown is cancelled first so scene 3 does not load after the revive.
        CancelInvoke("TimeDao");


        blood =  (PlayerPrefs.GetInt ("playLv") / 10) + 2;
        m_HPControl.UpdateBlood (blood);
        UnTimeStandsStill();
        StateMain.OnGame = true;
        StateMain.OnDeath = false;
        
        StateMain.isShoot = true;
        // Super is reset to 0, which drops counts from effects cut short by death; Super5 then
        // adds one count for the blink.
        StateMain.Super = 0;
        canMove = true;
        revivePanel.SetActive(false);
         // Hearts are only deducted when the stored balance covers heartCosts[howToUse].
         if (PlayerPrefs.GetInt("heartNum") - heartCosts[howToUse] >= 0)
         {
             PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") - heartCosts[howToUse]);
         }
         else
         {
             print(" 钻石不足 是否充值");
         }
        GR.reinstate();

      
            Super5();

    }
    void reGameBtn(GameObject btn) {
        revivePanel.SetActive(false);
         Application.LoadLevel(1);
    }

    void Super5() {
        print("加 zhiqian" + StateMain.Super);
        //启动闪烁
        StateMain.Super++;
        print("加 闪烁" + StateMain.Super);
        // The blink toggles alpha every 0.15 s and lingingOver stops it after 3 s; while it runs,
        // IsInvoking("linging") serves elsewhere as the invulnerability test.
        InvokeRepeating("linging", 0f, 0.15f);
        Invoke("lingingOver", 3f);
    }

    void lingingOver() {
        CancelInvoke("linging");
        // If the last toggle left the alpha at 0.4, one more call restores it to 1 before the
        // blink's Super count is removed.
        if (myColor == near)
        {
            linging ();
        }
        if (StateMain.Super >= 1)
        {
            StateMain.Super--;
        }
        print("减  闪烁" + StateMain.Super);

    }


    /// <summary>
    /// 颜色
    /// </summary>
    private float myColor = 1f;

    /// <summary>
    /// 近
    /// </summary>
    private float near = 0.4f;

    /// <summary>
    /// 远
    /// </summary>
    private float far = 1f;

    void linging()
    {
        // Alpha alternates between 0.4 and 1. myColor starts at 1, so the first call dims the
        // character; reading renderer.material gives each part its own material instance.
        if (myColor == near)
        {
            myColor = far;
        }
        else if (myColor == far)
        {
            myColor = near;
        }
        face.renderer.material.color = new Color(1, 1, 1, myColor);
        Material hairMaterial = hair.renderer.material;



        Color blinkColor = new Color(1, 1, 1, myColor);

        shose.renderer.material.color = blinkColor;
        bodydown.renderer.material.color = blinkColor;
        body.renderer.material.color = blinkColor;
        hairMaterial.color = blinkColor;
    }

 

    public void Again()
    {
        Application.LoadLevel(3);
  
        
    }


    public GameObject camera;

    private float cameraX;

    private float cameraY;

    private float cameraZ;

    void CameraShake()
    {
        // StartShake repeats every 0.01 s, and OverShake at 0.1 s cancels it and restores the rest
        // position.
        InvokeRepeating("StartShake", 0f, 0.01f);
        Invoke("OverShake", 0.1f);
    }


    void StartShake()
    {
        cameraX = Random.Range(-0.1f, 0.1f);
        cameraY = Random.Range(-0.1f, 0.1f);
        cameraZ = Random.Range(-0.1f, 0.1f);
        // Each axis is offset by up to ±0.1 around the rest position (0, 5.5, -7.5).
        camera.transform.localPosition = new Vector3(cameraX, 5.5f + cameraY, -7.5f + cameraZ);
    }


    void OverShake()
    {
        camera.transform.localPosition = new Vector3(0f, 5.5f, -7.5f);
        CancelInvoke("StartShake");
    }

    void viewBloodHit()
    {
    	// Each hit adds a new TweenAlpha fading from 1 to 0. One second later DestoryTweenAlpha
    	// removes one tween, so several hits within a second are removed one per call.
    	TweenAlpha TA = bloodHit.gameObject.AddComponent<TweenAlpha>();
        TA.from = 1f;
        TA.to = 0f;
        TA.PlayForward();
        Invoke("DestoryTweenAlpha", 1f);
    }
    void DestoryTweenAlpha()
    {
    	Destroy(bloodHit.GetComponent<TweenAlpha>());
    }
}
