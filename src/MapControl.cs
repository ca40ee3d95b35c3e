/*
 * Runs the in-game track and the player's shooting. Start resets shared StateMain values, picks
 * the first map and schedules automatic shots plus a status update each second. While
 * StateMain.OnGame is set, Update eases the scroll speed, slides the current and next map segments
 * and the enemy parent backward, recycles segments from Maps and fires on a mouse press.
 * ShootProject turns the pointer position relative to the girl's screen point into a yaw angle and
 * spawns projectiles from the prefab chosen by the saved Bullet value. ICanShoot is what sets
 * OnGame.
 */
using UnityEngine; 
using System.Collections; 

public class MapControl : MonoBehaviour {

	public GameObject[] Maps = new GameObject[10];
	public GameObject enemyParent;
	
	private Vector3 world;
	private Vector3 runAway;
	private Vector3 runSpeed;
	public GameObject curMap,nextMap;
	/// <summary>
	/// Static, so other classes can read the names of the segments currently on the track.
	/// </summary>
	public static string m_CurMapName,m_NextMapName;
	public GameObject pig,pigLighting,pigFire,pigIce,pigBig;
	public float mapSpeed;
	public GameObject Girl;
	
	private GameObject myPig;
	private float projectNum=2;
	public AudioSource musicShoot;
	private int curNum=0;
	
	private int shootTime=1;

	private int pigScale=1;
	
	private double LastTime; 
	private double CurTime;
	
	private BarricadesControl BC;
	
	private int curProject;

	private Vector3 GirlTransformPosition;
	private Transform pigTransform;

	public UILabel timeg;
	public	UILabel shaguai;

	void Start(){
        GirlTransformPosition = Girl.transform.position;
        pigTransform = pig.transform;
        BC = GameObject.Find("BarricadesControl").GetComponent<BarricadesControl>();
        init();
        mapSpeed = StateMain.MapSpeedMo;
        pigScale = 2;
        runAway = new Vector3(0, 0, StateMain.MapSpeed);

        curMap = huan(curNum);
        
        // Screen point of the girl used for aiming; only FindMyProjectFrom recomputes it later.
        girlP = Camera.main.WorldToScreenPoint(GirlTransformPosition);
        curProject = PlayerPrefs.GetInt("Bullet");
        // Auto-fire interval is (Bullet + 2) / 2 / projectNum seconds: 0.5 s for type 0, 1.5 s for
        // type 4. ShootProject still fires only while the mouse button is held.
        InvokeRepeating("ShootProject", 0f, (curProject + 2f) / 2f / projectNum);
		InvokeRepeating ("timego",0,1);

    }

	void timego(){

		// gameSeconds is post-incremented, so the first update shows 0.
		timeg.text = "游戏中 ，第 "+  gameSeconds++ +" 秒";
		shaguai.text = " 杀怪 "+ StateMain.shaguai +" 只 ";
	}

    /// <summary>
    /// Clears per-run StateMain values, including OnGame, so nothing moves or shoots until
    /// ICanShoot is called.
    /// </summary>
    void init()
    {
        StateMain.MapSpeed = StateMain.MapSpeedMo;
        StateMain.CoinNum = 0;//初始化金币。
        StateMain.ScoreNum = 0;
        StateMain.GameM = 0;
        StateMain.GameOverP = false;//游戏结束状态
        StateMain.OnGame = false;//游戏装填
        StateMain.GameReady = false;//游戏装填
        StateMain.MonsterList = new ArrayList();//怪兽list
        StateMain.CurDistance = 0;
        StateMain.CurGold = 0;
        StateMain.CurScore = 0;
        StateMain.RushCan = false;//rush状态
        StateMain.OnGameScore = 0f;//游戏中的分数
        StateMain.SkillPower = 0;
        StateMain.isShoot = true;
        StateMain.UseScere3 = false;
    }

	void Update () {
        if (StateMain.OnGame)
        {
            StateMain.GameM += StateMain.MapSpeed * Time.deltaTime;//动态改变游戏进程
            // Score grows with distance travelled, three times as fast while UseScere3 is set.
            StateMain.OnGameScore += StateMain.UseScere3 ? StateMain.MapSpeed * Time.deltaTime * 3 : StateMain.MapSpeed * Time.deltaTime;//动态改变游戏进程

			if(null != curMap ) m_CurMapName = curMap.name;
			if(null != nextMap ) m_NextMapName = nextMap.name;
			
			// Speed moves 0.3 per frame toward the target instead of jumping to it.
			if(mapSpeed<StateMain.MapSpeed)
				mapSpeed+=0.3f;
			else if(mapSpeed>StateMain.MapSpeed)
				mapSpeed-=0.3f;
			
			runAway = new Vector3(0, 0, mapSpeed);
			runSpeed = -runAway * Time.deltaTime;
			
			if (Input.GetKeyDown("q"))
				StateMain.MapSpeed *= 30; 
			else if (Input.GetKeyDown("l"))
				StateMain.MapSpeed /= 30; 
			
			
			double cTime;
			
			// Once the current segment crosses z -1, a segment from Maps is placed 200 units ahead
			// and BC spawns obstacles for it; the null check limits this to one per segment.
			if (curMap.transform.position.z <= -1 && null==nextMap)
			{
				
				nextMap = huan(curNum+=1);
				
				nextMap.transform.position = new Vector3(0,0,curMap.transform.position.z + 200f);

				nextMap.SetActive(true);
				
				BC.TouBarricadesFactory();
			}
			if (null != nextMap)
				nextMap.transform.Translate(runSpeed);
			if (null != curMap)
			{
				curMap.transform.Translate(runSpeed);
				enemyParent.transform.Translate(runSpeed);
			}
			
			// Past z -210 the current segment is hidden and the next one, then near z -10, takes
			// its place.
			if (curMap.transform.position.z < -210)
			{
				curMap.SetActive(false);
				curMap = nextMap;
				nextMap = null;
			}

			// A press fires at once only if over 0.5 s of real time has passed since the last
			// accepted press.
			if(Input.GetMouseButtonDown(0)){//单点触屏  
				CurTime = Time.realtimeSinceStartup; //返回当前时间，  
				if (CurTime - LastTime > 0.5)  //计算按下的时间 
				{ 
					LastTime = CurTime; 
					ShootProject();
					cTime = CurTime - LastTime;
					LastTime = CurTime; //计算最后一次按下的时间 
			}
			}
	}else{
			return;
		}

        // These keys are reached only while OnGame is set, as the else branch above returns.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            shootMoreProject(4);
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            shoot2Project(2);
        }

        if (Input.GetKeyDown(KeyCode.F3))
        {
            trackProject(3);
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            Big4Pro();
        }

        if (Input.GetKeyDown(KeyCode.F9))
        {
            PigIceFireLighting(pigLighting);
        }
        if (Input.GetKeyDown(KeyCode.F10))
        {
            PigIceFireLighting(pigIce);
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            PigIceFireLighting(pigFire);
        }
	
	}
	private Vector2 girlP;
	public bool m_ICanShoot;
    public void FindMyProjectFrom()
    {
		girlP = Camera.main.WorldToScreenPoint(new Vector3(GirlTransformPosition.x, GirlTransformPosition.y,GirlTransformPosition.z));
    }

	public void ICanShoot()
	{
		StateMain.OnGame = true; 
		m_ICanShoot = true;
	}

    public float oula;
    private float timeNum;
    
    /// <summary>
    /// Called both by the repeating timer and on click; reloads the girl position and pig transform
    /// each time.
    /// </summary>
    public void ShootProject()
    {
        int myGuide = PlayerPrefs.GetInt("IsOKNewbieGuide");
        GirlTransformPosition = Girl.transform.position;
        pigTransform = pig.transform;
        
        // Guide step 4 blocks firing entirely.
        if (Input.GetMouseButton(0) && StateMain.OnGame && myGuide != 4)
        {

            // Aiming below the girl, or with StateMain.isShoot cleared, still allows one shot when
            // m_ICanShoot is set, and that flag is used up here.
            if (Input.mousePosition.y - girlP.y < 0 || !StateMain.isShoot)
            {
                if (!m_ICanShoot)
                    return;
                else
                    m_ICanShoot = false;
            }

            if (StateMain.isMusic)
                musicShoot.Play();

            // 计算旋转的角度 
            angle = (180.0f / Mathf.PI) * Mathf.Atan((Input.mousePosition.y - girlP.y) / (Input.mousePosition.x - girlP.x));
            // Atan only spans -90 to 90, so the sign of the vertical offset picks the half-plane,
            // giving yaw clockwise from screen-up: up-right at 45° → 45, up-left → -45, down-right
            // → 135, down-left → 225. Straight above gives an infinite ratio, Atan returns 90 and
            // the yaw becomes 0.
            if (Input.mousePosition.y - girlP.y > 0)
            {
                if (angle > 0)
                {
                    angle = 90f - Mathf.Abs(angle);
                }
                else
                {
                    angle = Mathf.Abs(angle) - 90f;
                }
            }
            else
            {
                if (angle < 0)
                {
                    angle = 90f + Mathf.Abs(angle);
                }
                else
                {
                    angle = 270f - Mathf.Abs(angle);
                }
            }

            // Guide step 5 forces a straight-ahead shot.
            if (PlayerPrefs.GetInt("IsOKNewbieGuide") == 5)
            {
                angle = 0f;
            }
            // Bullet 0 is single, 1 three-way ice, 2 two-way fire, 3 twin lightning, 4 big.
            if (curProject == 0)
            {
                Normal();
            }
            else if (curProject == 2)
            {
                shootMoreProject(2);
            }
            else if (curProject == 3)
            {
                shoot2Project(2);
            }
            else if (curProject == 1)
            {
                trackProject(3);
            }
            else if (curProject == 4)
            {
                BigPig();
            }
        }
    
    }

    private void Normal()
    {
        // The pig transform acts as a template: scale and yaw are set on it, then Instantiate
        // copies the object with that rotation.
        pigTransform.localScale = new Vector3(pigScale, pigScale, pigScale);
        pigTransform.localEulerAngles = new Vector3(0, angle, 0);
        project = Instantiate(pig, new Vector3(GirlTransformPosition.x, GirlTransformPosition.y, GirlTransformPosition.z), pigTransform.rotation);
        ((GameObject)project).name = "pp";
        
    }

    private void BigPig()
    {
        pigTransform.localScale = new Vector3(pigScale, pigScale, pigScale);
        pigTransform.localEulerAngles = new Vector3(0, angle, 0);
        project = Instantiate(pigBig, new Vector3(GirlTransformPosition.x, GirlTransformPosition.y, GirlTransformPosition.z), pigTransform.rotation);
        ((GameObject)project).name = "bp";
    }

    private void shootMoreProject(int num)
    {
        // Spread around the aim: a count of 2 gives +4 and -4 degrees, a count of 4 gives +20,
        // +12, +4 and -4.
        for (; num > 0; num--)
        {
            pigTransform.localScale = new Vector3(2, 2, 2);
            pigTransform.localEulerAngles = new Vector3(0, angle - 12 + 8 * num, 0);
            project = Instantiate(pigFire, new Vector3(GirlTransformPosition.x, GirlTransformPosition.y, GirlTransformPosition.z), pigTransform.rotation);
            ((GameObject)project).name = "4p";
        }
    }
    private void shoot2Project(int num)
    {
        pigTransform.localScale = new Vector3(2, 2, 2);
        pigTransform.localEulerAngles = new Vector3(0, angle, 0);
        for (; num > 0; num--)
        {
            // Parallel shots: a count of 2 puts them at x -0.5 and +0.5 from the girl, 0.3 ahead.
            project = Instantiate(pigLighting, new Vector3(GirlTransformPosition.x + 1.5f - num, GirlTransformPosition.y, GirlTransformPosition.z + 0.3f), pigTransform.rotation);


            ((GameObject)project).name = "2p" + num;
        }
    }
    private Object project;
    
    private GameObject huan(int num)
    {
        // Modulo wraps the index: with 10 maps, 12 selects Maps[2], so segment objects are reused
        // in turn.
        return Maps[num % Maps.Length];
    }

    private void trackProject(int num)
    {
        for (; num > 0; num--)
        {
            pigTransform.localScale = new Vector3(2, 2, 2);
            // A count of 3 gives +15, 0 and -15 degrees.
            pigTransform.localEulerAngles = new Vector3(0, angle - 30f + 15 * num, 0);
            project = Instantiate(pigIce, new Vector3(GirlTransformPosition.x, GirlTransformPosition.y, GirlTransformPosition.z), pigTransform.rotation);
            ((GameObject)project).name = "tp";
        }
    }

    private void PigIceFireLighting(GameObject pigPrefab)
    {
        angle = (180.0f / Mathf.PI) * Mathf.Atan((Input.mousePosition.y - girlP.y) / (Input.mousePosition.x - girlP.x));
        if (Input.mousePosition.y - girlP.y > 0)
        {
            if (angle > 0)
            {
                angle = 90f - Mathf.Abs(angle);
            }
            else
            {
                angle = Mathf.Abs(angle) - 90f;
            }
        }
        else
        {
            if (angle < 0)
            {
                angle = 90f + Mathf.Abs(angle);
            }
            else
            {
                angle = 270f - Mathf.Abs(angle);
            }
        }
        angle = 0;
        // Spawns the given prefab at five times scale facing yaw 0, named after the prefab.
        pigTransform.localScale = new Vector3(5, 5, 5);
        pigTransform.localEulerAngles = new Vector3(0, angle, 0);
        project = Instantiate(pigPrefab, new Vector3(GirlTransformPosition.x, GirlTransformPosition.y, GirlTransformPosition.z), pigTransform.rotation);
        ((GameObject)project).name = pigPrefab.name + string.Empty;
    }


    private int gameSeconds;
    private float angle;
    private bool canShoot = false;
    private Vector3 big4Origin;

    /// <summary>
    /// Three volleys, at once, after 0.45 s and after 0.9 s, all from the position saved here.
    /// </summary>
    public void Big4Pro()
    {
        big4Origin = GirlTransformPosition;
        Big4ProDo();
        Invoke("Big4ProDo", 0.45f);
        Invoke("Big4ProDo", 0.9f);
    }

    private void Big4ProDo()
    {
        for (int i = 0; i < 4; i++)
        {

            pigTransform.localEulerAngles = new Vector3(0, 0, 0);
            // Four shots at x offsets -4.5, -1.5, 1.5 and 4.5, 3 units behind the origin, all
            // facing straight ahead.
            project = Instantiate(pigBig, new Vector3(big4Origin.x - 4.5f + i * 3, big4Origin.y, big4Origin.z - 3), pigTransform.rotation);
            ((GameObject)project).name = "bpTE";

        }
    }
} 
