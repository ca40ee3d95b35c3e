/*
 * Moves and resolves one projectile. Start finds the shared scene objects and picks power and
 * forward speed from the object's name. Update moves the projectile only while StateMain.OnGame is
 * true: "tp" steers toward the nearest monster, "2p1"/"2p2" add a rotating sideways drift, and
 * "bp"/"bpTE" grow. OnTriggerEnter handles hits on barricades and enemies: it advances the
 * tutorial, updates achievement and combo counters, deals damage, and on a kill adds score and
 * skill power and calls madeACoin. madeACoin either hands the drop to PropProductionControl or
 * spawns coinNum coins.
 */
using UnityEngine;
using System.Collections.Generic;


public class PigShoot : MonoBehaviour {
	AudioControl AS;
	private Vector2 pigP;//猪的位置坐标
	public GameObject hitEnemyAnimation;//击中怪的动画
	private GameObject ahitEnemyAnimation;//实例化的子弹对象
	private float xSpeed;
	private float ySpeed;
	private float power = 1;
	private float attackTime = 0.4f;
	private int projectSpeed = 3;
	/// <summary>
	/// Starting phase of the sideways drift for "2p1" (180) and "2p2" (0); Update adds 5 degrees
	/// per moving frame.
	/// </summary>
	private float shoot2angle = 90;
	private float angle;
	public GameObject Girl;
	public GameObject Coin;
	private int randomNum;
	public GameObject gameobjP;
	private PropProductionControl ppc;
	public AudioSource audioGold;
	public int coinNum = 1;
	HitCountControl hit;
	float curAngle;
	private GameObject target;
	/// <summary>
	/// Divisor for the homing turn; each frame closes the heading gap by 1/cTuen of its size.
	/// </summary>
	float cTuen = 1;
	float TimeJG = 4;
	float angle_;
	float _angle ;
	float targetSqrDistance;
	float monsterSqrDistance;
	float wTurn;
	int zhenshu;
	float myLocalScale = 1;
    float colBlood;
    int strongAddScore;
	void Start(){
		hit = FindObjectOfType(typeof(HitCountControl)) as HitCountControl;
		gameobjP= GameObject.Find("EnemyParent");
		Girl =GameObject.Find("Gril002Use");
		ppc = GameObject.Find("PropProduction").GetComponent<PropProductionControl>();
        AS = GameObject.Find("Audios").GetComponent<AudioControl>();
        audioGold = AS.audioGlod;
		// Names not listed keep the field defaults (power 1, forward speed 3).
		if(name == "4p"){
			power = 1f;
			attackTime = 0.4f;
			projectSpeed = 18;
		}
		else if(name == "2p1" || name =="2p2"){
			power = 2f;
			attackTime = 0.3f;
			projectSpeed = 22;
			if(name =="2p1"){
				shoot2angle = 180;
			}else{
				shoot2angle = 0;
			}
		}
		else if(name == "pp"){
			power = 1f;
			attackTime = 0.4f;
			projectSpeed = 20;
		}
		else if(name=="tp"){
			power = 1f;
			attackTime = 0.5f;
			projectSpeed = 30;
		}
		else if(name=="bp" || name=="bpTE"){
			power = 6f;
			attackTime = 0.4f;
			projectSpeed = 10;
		}
		// Projectiles not tagged "Fproject" are destroyed after 4 seconds even if they never hit
		// anything.
		if(transform.tag!= "Fproject"){
			Invoke("TimeOver",4f);
		}
	}
	/// <summary>
	/// For "tp", a null entry in the monster list clears the target, and a closer monster (squared
	/// distance from Girl on the XZ plane) replaces the target only if the current target's z is
	/// above -94. The heading is the atan of dx/dz in degrees, shifted by ±180 unless the
	/// projectile is behind the target in z.
	/// </summary>
	void JiaoDuJiSuan(){
		if(name=="tp"){
			foreach(GameObject monster in StateMain.MonsterList){
				if(target ==null){
					target = monster;
				}
				else if(monster==null){
					print("  StateMain.MonsterList : "+StateMain.MonsterList+"\n Num : "+StateMain.MonsterList.Count);
					target = null;
				}
				else{
					targetSqrDistance = (Girl.transform.position.x-target.transform.position.x)*(Girl.transform.position.x-target.transform.position.x)+(Girl.transform.position.z-target.transform.position.z)*(Girl.transform.position.z-target.transform.position.z);
					monsterSqrDistance = (Girl.transform.position.x-monster.transform.position.x)*(Girl.transform.position.x-monster.transform.position.x)+(Girl.transform.position.z-monster.transform.position.z)*(Girl.transform.position.z-monster.transform.position.z);
					if(targetSqrDistance>monsterSqrDistance){
						if(target.transform.position.z>-94){
							target = monster;
							targetSqrDistance = monsterSqrDistance;
						}
					}
				}
			}
		}
		if(target!=null){
			angle_ = gameObject.transform.position.x - target.transform.position.x;//得到z方向与被攻击物体的夹角
			if(angle_ == 0f){
				angle =0;
			}else{
				angle = Mathf.Rad2Deg * Mathf.Atan(angle_/(gameObject.transform.position.z - target.transform.position.z));
			}
			if(gameObject.transform.position.z < target.transform.position.z){
			}else{
				if(gameObject.transform.position.x < target.transform.position.x){
					angle = angle + 180f;
				}else{
					angle = angle - 180f;
				}
			}
			_angle = gameObject.transform.eulerAngles.y;
			// For example, a target at distance 30 with speed 30 gives cTuen = 30/30 × 4/2 = 2, so
			// the heading closes half the remaining gap this frame.
			cTuen = (Mathf.Sqrt(targetSqrDistance)/projectSpeed)*(TimeJG/2);
			if(cTuen != 0f){
				curAngle = (angle - gameObject.transform.eulerAngles.y)%360 /cTuen + curAngle ;
			}
				curAngle = curAngle%360;
			gameObject.transform.localEulerAngles = new Vector3(0,curAngle,0);
		}
	}

	void Update(){
		if(transform.tag != "Fproject"){
			if(StateMain.OnGame == true)
			{
				JiaoDuJiSuan();
				shoot2angle += 5;
				if(name =="2p1" || name =="2p2"){
					ySpeed = Mathf.Cos(shoot2angle*Mathf.PI/180)*2.0f;
					xSpeed = Mathf.Sin(shoot2angle*Mathf.PI/180)*2.0f;
				}
				else if(name=="bp" || name=="bpTE"){
					if(transform.localScale.x<4.5f){
						myLocalScale+=0.1f;
						transform.localScale = new Vector3(myLocalScale,myLocalScale,myLocalScale);
					}
				}
				// Translate moves in local space, so the forward speed follows the heading set by
				// JiaoDuJiSuan.
				transform.Translate(new Vector3(xSpeed,ySpeed,projectSpeed)*Time.deltaTime);
				if(name == "ShootPigAniIce"){
					gameObject.transform.localEulerAngles =new Vector3(0f, 0f,wTurn);
				}
				wTurn+=25;
				pigP = Camera.main.WorldToScreenPoint(transform.position);
				// Destroyed when more than one screen height below or above the view, or when z
				// leaves the range -125 to -45.
				if(pigP.y < -Screen.height || pigP.y > 2*Screen.height){
					Destroy(gameObject);
				}
				if(transform.position.z > - 45f || transform.position.z < -125f){
					Destroy(gameObject);
				}
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.transform.tag == "Barricades" || col.transform.tag == "BarricadesSmall"){
			//碰到天花板
			AddAttactEffectSprite(gameObject);
			// "bpTE" survives and breaks the barricade, dropping 3 coins; every other projectile
			// is removed.
			if(name != "bpTE"){
				Destroy(gameObject);
			}else{
				coinNum = 3;
				madeACoin(col.transform.position);
				Destroy(col.gameObject);
			}

		}
        else if (col.transform.tag == "enemyL" || col.transform.tag == "enemyM" || col.transform.tag == "enemyS" || col.transform.tag == "enemyF") {
			int isOKNewbieGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
			// At tutorial step 5, the first enemy hit moves the guide to SkillFull.
			if(isOKNewbieGuide == 5)
			{
				NewbieGuide newbieGuide = FindObjectOfType(typeof(NewbieGuide)) as NewbieGuide;
				if(newbieGuide != null)
				{
					newbieGuide.m_NewbieGuideState = NewbieGuideState.SkillFull;
					Debug.Log ("击中的第一个怪物："+col.transform.tag);
				}
			}
			//成就需求统计----Begin-------------
			AchievementSituation achievementSituation = GameObject.FindGameObjectWithTag("AchievementSituation").GetComponent<AchievementSituation>();
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeKillBigMonster") == true){
				if(col.transform.tag == "enemyL"){
					achievementSituation.CumulativeKillBigMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeKillMiddleMonster") == true){
				if(col.transform.tag == "enemyM"){
					achievementSituation.CumulativeKillMiddleMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeKillSmallMonster") == true){
				if(col.transform.tag == "enemyS"){
					achievementSituation.CumulativeKillSmallMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("OneBureauKillBigMonster") == true){
				if(col.transform.tag == "enemyL"){
					achievementSituation.OneBureauKillBigMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("OneBureauKillMiddleMonster") == true){
				if(col.transform.tag == "enemyM"){
					achievementSituation.OneBureauKillMiddleMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("OneBureauKillSmallMonster") == true){
				if(col.transform.tag == "enemyS"){
					achievementSituation.OneBureauKillSmallMonster++;
				}
			}
			if(achievementSituation.m_RandomAchievement.m_AchievementDic.ContainsKey("CumulativeAttackCount") == true){
				achievementSituation.CumulativeAttackCount++;
			}
			//成就需求统计----End---------------
			hit.m_HitCount ++;
			hit.ShowAttackTimes();

			// Every 20th hit shows the big counter and plays fireworks. Hits 5, 15, 25 and so on
			// show the combo sprite instead.
			if(hit.m_HitCount %20 == 0){
				hit.BigShowAttackTimes();
				AS.PlayYanhua();
			}else if((hit.m_HitCount-5)%10 == 0){
				hit.ShowCpmboSprite(-1);
			}
			AddAttactEffectSprite(col.gameObject);
			EnemyControl ec = col.GetComponent<EnemyControl>();
			if(ec!=null){
				ec.setBlood(power);
				colBlood = ec.getBlood();
				//强化宝石增加积分
				if(ec.m_Strong)
				{
					strongAddScore = 1;
				}
				else
				{
					strongAddScore = 0;
				}
			}else{
				Destroy(col.gameObject);
			}
            //回收强化子弹
			if(name != "bp" && name != "bpTE"){
				Destroy(gameObject);
			}
			// Strong enemies double the score and add one coin. For example, a strong "enemyL"
			// adds 9 × 2 = 18 points, 0.06 skill power and 3 + 1 = 4 coins.
			if(colBlood <= 0f){
				StateMain.MonsterList.Remove(col.gameObject);
				AS.PlaySound (col.transform.tag);
				if(col.transform.tag=="enemyS"){
                    StateMain.SkillPower += 0.02f;
					randomNum = 2;
                    StateMain.OnGameScore += 2*(1+strongAddScore);
                    coinNum = 1 + strongAddScore;
				}
				else if(col.transform.tag=="enemyM"){
                    StateMain.SkillPower += 0.04f;
                    StateMain.OnGameScore += 5 * (1 + strongAddScore);
					randomNum = 4;
                    coinNum = 1 + strongAddScore;
				}
				else if(col.transform.tag=="enemyL"){
                    StateMain.SkillPower += 0.06f;
                    StateMain.OnGameScore += 9 * (1 + strongAddScore);
					randomNum = 6;
                    coinNum = 3 + strongAddScore;
				}
                else if (col.transform.tag == "enemyF") {
                    StateMain.SkillPower += 0.08f;
                    StateMain.OnGameScore += 12 * (1 + strongAddScore);
                    randomNum = 5;
                    coinNum = 2 + strongAddScore;
                }
				// The enemy is nudged 1 unit toward +z before its position is used for the drop.
				col.transform.position = new Vector3(col.transform.position.x,col.transform.position.y,col.transform.position.z+1f);
				target = null;
				madeACoin(col.transform.position);
			}
		}
	}

	/// <summary>
	/// Angle, in degrees, of the projectile relative to Girl on the XZ plane. For example, an
	/// offset of x = 1, z = 1 gives atan(1) = 45; z is positive and the angle is positive, so the
	/// result is 90 - 45 = 45.
	/// </summary>
	public void madeACoin(Vector3 needCol){

		StateMain.shaguai++;

		float offsetX = gameObject.transform.position.x - Girl.transform.position.x;//得到z方向与被攻击物体的夹角
		if(offsetX == 0){
			angle =0;
		}else{
			angle = Mathf.Rad2Deg * Mathf.Atan((gameObject.transform.position.z - Girl.transform.position.z)/offsetX);
		}
		if(gameObject.transform.position.z - Girl.transform.position.z>0){
			if(angle >0){
				angle = 90-Mathf.Abs(angle);
			}
			else{
				angle = Mathf.Abs(angle)- 90;
			}
		}
		else{
			if(angle <0){
				angle = 90+Mathf.Abs(angle);
			}
			else{
				angle = 270-Mathf.Abs(angle);
			}
		}


		// The ProductionCan flag is used up by one drop, and while it is used no coins are
		// spawned.
		if(StateMain.ProductionCan == true && StateMain.isShoot==true){
			StateMain.ProductionCan = false;
			ppc.Production(needCol,angle);
		}else{
			// someCoin decrements coinNum, so the loop ends at 0, and a coinNum of zero or less
			// spawns nothing.
			while(coinNum > 0){
				someCoin(needCol);
			}
		}
	}

	/// <summary>
	/// Places the hit effect 1 unit above and 0.6 toward -z of the struck object, then parents it
	/// to Girl. The scale is set after parenting, so it is a local scale.
	/// </summary>
	void AddAttactEffectSprite(GameObject go)
	{
		ahitEnemyAnimation = Instantiate(hitEnemyAnimation, new Vector3(go.transform.position.x,go.transform.position.y+1,go.transform.position.z-0.6f), go.transform.rotation) as GameObject;
		ahitEnemyAnimation.transform.parent = Girl.transform;
		ahitEnemyAnimation.transform.localScale = new Vector3(0.01f,0.01f,1);
	}

	void TimeOver(){//超时删除子弹
		Destroy(gameObject);
	}
	void someCoin(Vector3 needCol){
			coinNum--;
			// The Coin template is rotated before cloning, so three coins face 120, 60 and 0
			// degrees.
			Coin.transform.localEulerAngles=new Vector3(0,60*coinNum,0f);//金币角度
			Coin.transform.localScale = new Vector3(0.35f,0.35f,0.35f);
			GameObject thecoin = Instantiate(Coin,new Vector3(needCol.x,0.2f,needCol.z),Coin.transform.rotation)as GameObject;
			thecoin.transform.parent = gameobjP.transform;
			thecoin.name = "coin";
			if(StateMain.isMusic){
				audioGold.Play();
			}
	}
}
