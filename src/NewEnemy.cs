/*
 * Spawns enemies ahead of the player in waves driven by travelled distance, StateMain.GameM.
 * Update builds a wave array of prefabs each time the distance passes DistanceInterval. It then
 * releases the entries at evenly spaced distances through AddEnemy, which places, counts and
 * registers each instance in StateMain.MonsterList. DoTime, run once per second, shapes a
 * 58-second cycle of pauses, a larger wave and a warning banner by changing linNum, the size
 * factor for the next wave.
 */
using UnityEngine;

public class NewEnemy : MonoBehaviour
{
	public GameObject enemyParent;
	public GameObject rmPig;
	public GameObject LargePorket;
	public GameObject MediumPorket;
	public GameObject SmallPorket;
	public GameObject FlyPorket;
	public GameObject[] standEnemy=new GameObject[6];

	private int gwbs;
	private float myDistances;
	private float lastM;
	private float lastMs;
	private float DistanceInterval;
	private int MonsterNum;
	private float linNum;
	private float linNumM;
	private int freakArrayNum;
	private GameObject[] freakArray;
	private int a;
	private int b;
	private int c;
	private bool addEnemyOk;
	private int mapId;
	private float scale=2;
	private float spawnsDue;
	private MapControl mc;
	private EnemyControl ec;
	private AudioControl AS;
	private int m_RN;
    private int randomStaticNum = 20; 
	
	void Start () 
	{
		mc = GameObject.Find("Maps").GetComponent<MapControl>();
		AS = GameObject.Find("Audios").GetComponent<AudioControl>();
		aLotsOf.transform.localScale=new Vector3(0,0,0);
		MonsterNum = 2;
		DistanceInterval = 15;
		lastMs = 5;
		gwbs = 0;
		myDistances = 5;
		addEnemyOk = false;
		freakArray = null;
		freakArrayNum = 0;
		spawnsDue = 0;
		linNum = 2;
		// Early in the newbie guide waves start larger (linNum 4), but the first one waits until
		// distance 50 instead of 10.
		if(PlayerPrefs.GetInt("IsOKNewbieGuide")<5)//刚开始小怪物较稀少
		{
			linNum = 4;
			lastM = 50;
		}
		else
		{
			lastM = 10;
		}
		InvokeRepeating("DoTime",0,1);
	}

	public float m_ChuGuaiTime = 45;
	private int firstMonsterNumberAdd = 1;
	private float cycleSecond;
	private float cycleGrowth;
	private int speedOfMoveSomeTimes;
	private void DoTime()
	{
		if(!StateMain.OnGame)
		{
			return;
		}

		// cycleSecond counts whole seconds from 0, so the float comparisons hit exact values, and
		// the else-if chain runs one step per tick.
		cycleSecond++;
		if(cycleSecond==40)
		{
			// At second 40 waves pause and the current size is saved, plus one bonus in the first
			// cycle only.
			linNumM = linNum+firstMonsterNumberAdd;
			linNum = 0;
			if(firstMonsterNumberAdd==1)
			{
				firstMonsterNumberAdd--;
			}
		}
		else if(cycleSecond== m_ChuGuaiTime && StateMain.OnGame)
		{
			print("-------------------------\n     一大波外星人即将来袭 \n-------------------------");
			ALotsOfMonster();
			AS.ALatsOfMonster();
		}
		else if(cycleSecond==46)
		{
			// From second 46 to 50 waves use 1.5 times the saved size, then pause until the cycle
			// ends.
			linNum = linNumM*1.5f;
		}
		else if(cycleSecond==50)
		{
			linNum = 0;
		}
		else if (cycleSecond==58)
		{
			// Each cycle end raises the base size: 2.25 after the first cycle, 2.5 after the
			// second.
			cycleGrowth+=0.5f;
			linNum = 2+cycleGrowth*0.5f;
			cycleSecond = 0;
		}
	}

	void Update () 
	{
		
		// Counts spacing intervals passed since the last spawn; a value of 2.3 runs the loop three
		// times, releasing several queued enemies in one frame.
		spawnsDue = (StateMain.GameM-lastMs)/myDistances;
		if(addEnemyOk &&spawnsDue>1)
		{
			lastMs = StateMain.GameM;
			while(spawnsDue>0)
			{
				// Release stops at the end of the wave or once more than 40 monsters are alive.
				if(freakArrayNum<freakArray.Length && StateMain.MonsterList.Count<=40)
				{
					AddEnemy(freakArray[freakArrayNum++]);
				}
				else
				{
					break;
				}
				spawnsDue--;
			}
		}
		else if(addEnemyOk &&StateMain.GameM-lastMs>myDistances &&freakArrayNum<freakArray.Length && StateMain.MonsterList.Count<=40)
		{
			AddEnemy(freakArray[freakArrayNum++]);
		}
		
		
		if(StateMain.GameM-lastM>=(int)DistanceInterval)
		{
			lastM = StateMain.GameM;
			addEnemyOk = true;
			
			if(linNum!=0)
			{
				// Each term is truncated separately: linNum 4 gives 4+2+1+0 = 7 enemies, and 2.25
				// gives 3.
				freakArrayNum = (int)linNum+(int)(linNum/2)+(int)(linNum/4)+(int)(linNum/8);//总数量？0.5+
			}
			else
			{
				freakArrayNum = 0;
			}
			freakArray = new GameObject[freakArrayNum];

			
			//2013.11.22 解决问题出现隕石的问题-假如在CJ07地图上 不出 隕石 start
			bool isTransform=false;
			if(mc.curMap!=null && mc.curMap.name=="CJ-07")
			{
				if(mc.curMap.transform.position.z>-160)
				{
					isTransform=true;
				}
			}
			
			if(mc.nextMap!=null && mc.nextMap.name !=null && mc.nextMap.name=="CJ-07")
			{
				if(mc.nextMap.transform.position.z<60)
				{
					isTransform=true;
				}
			}
			
			
			// Near CJ-07, odd slots stay null and AddEnemy ignores them, so only flying enemies
			// appear.
			if(isTransform)//检测到的地图是否为CJ-07
			{
				for (int i = 1; i <= freakArrayNum; i++)
				{
					if(i%2==0)
					{
						freakArray[i-1] = FlyPorket;
						
					}
				}
			}
			else
			{
				// By 1-based slot, multiples of 8 fly, other multiples of 4 are large, other evens
				// medium and odds small; seven slots give S M S L S M S.
				for (int i = 1; i <= freakArrayNum; i++)
				{
					if(i%8==0)
					{
						freakArray[i-1] = FlyPorket;
					}
					else if(i%4==0)
					{
						freakArray[i-1] = LargePorket;
					}
					else if(i%2==0)
					{
						freakArray[i-1] = MediumPorket;
					}
					else
					{
						freakArray[i-1] = SmallPorket;
					}
				}
			}
			
			// Spreads the wave over the interval minus one unit: 14/7 = 2 units apart. With zero
			// enemies the float division yields infinity, so neither release test in Update
			// passes.
			myDistances = (DistanceInterval-1)/freakArrayNum;//总距离／总数量-怪出现的频率？
			// freakArrayNum now serves as the read index into the new wave.
			freakArrayNum = 0;

            if (StateMain.GameM<300)
            {
                //游戏距离增强怪物的等级
                curKinNum = (int)StateMain.GameM / 100 * 0.2f;
                linNum = 1 + curKinNum;
            }
			
			if(linNum <18)//怪限制出现的赋值上线
			{
				linNum += 0.005f;
			}
			if(DistanceInterval<25)//距离限制
			{
				DistanceInterval += 0.1f;
			}
		}
		if(Input.GetKeyDown(KeyCode.R))
		{
			AddEnemy(FlyPorket);
		}
	}

    private float curKinNum = 0.001f;
	private void AddEnemy(GameObject gob)
	{
		
		if(gob != null)
		{	
			// Up to distance 1000, a large enemy is allowed only once per 50 distance units;
			// others in that gap become medium.
			if(gob.tag=="enemyL" && StateMain.GameM<=1000)//时间+距离
			{
				if(StateMain.GameM-BigMonsterDis>50)
				{
					BigMonsterDis = StateMain.GameM;
				}
				else
				{
					gob = MediumPorket;
				}
			}

            if (gob != null)
            {
                // About 70% spawn at x -4 to 4 and z 20 to 50. The rest spawn at z 20 to 30, with
                // x 3 to 6 off centre for rolls from 8.5 and 6 to 9 off for rolls between 7 and
                // 8.5.
                xZF = Random.Range(0f, 10f);
                if (xZF <= 7)
                {
                    xZF = Random.Range(-4f, 4f);
                    zZF = Random.Range(20f, 50f);
                }
                else if (xZF >= 8.5f)
                {
                    xZF = Random.Range(-3f, 3f);
                    if (xZF < 0)
                    {
                        xZF -= 3;
                    }
                    else
                    {
                        xZF += 3;
                    }
                    zZF = Random.Range(20f, 30f);
                }
                else
                {
                    xZF = Random.Range(-3f, 3f);
                    if (xZF < 0)
                    {
                        xZF -= 6;
                    }
                    else
                    {
                        xZF += 6;
                    }
                    zZF = Random.Range(20f, 30f);
                }

                if (gob.tag == "enemyF")
                {
                    yAdd = 3;
                }
                else
                {
                    yAdd = 0;
                }

                scale = 0.4f;
                if (PlayerPrefs.GetInt("IsOKNewbieGuide") == 11)
                {
                    xZF = 0;
                    zZF = 40;
                }
                GameObject go = Instantiate(gob, new Vector3(gameObject.transform.position.x + xZF,
                    gameObject.transform.position.y + yAdd, gameObject.transform.position.z + zZF), rmPig.transform.rotation) as GameObject;
                diaoyong++;
                go.transform.localEulerAngles = new Vector3(0, 180, 0);
                go.transform.localScale = new Vector3(scale, scale, scale);
                go.transform.parent = enemyParent.transform;
                go.name = mapId+string.Empty;

                //如果游戏距离大于多少 随机 怪物出现二级状态
                if (StateMain.GameM > 400)
                {
                    // Past distance 400 a spawn turns strong when the 1 to 100 roll is below
                    // randomStaticNum (19% at first). Each hit raises the threshold by
                    // (GameM-400)/200, e.g. 2 at distance 800, while it is below 80.
                    m_RN = Random.Range(1, 101);
                    if (m_RN < randomStaticNum)
                    {
                        if (randomStaticNum < 80) {
                        	randomStaticNum += ((int)StateMain.GameM-400)/200;
                        }
                        ec = go.GetComponent<EnemyControl>();
                        ec.m_Strong = true;
                    }
                }
                mapId++;
                StateMain.MonsterList.Add(go);

                // Per-type tallies shown in the chuguai label.
                if (gob.tag == "enemyF")
                {
                    guai[3]++;
                }
                else if (gob.tag == "enemyL")
                {
                    guai[2]++;
                }
                else if (gob.tag == "enemyM")
                {
                    guai[1]++;
                }
                else if (gob.tag == "enemyS")
                {
                    guai[0]++;
                }

                chuguai.text = " 小 ：" + guai[0] + " \n中 ：" + guai[1] + " \n大 ：" + guai[2] + " \n飞 ：" + guai[3];

            }
		}
	}
	
	public UILabel chuguai;
	
	private int[] guai=new int[4];
	
	private float BigMonsterDis;
	
	private float zZF;
	private float xZF;
	private int diaoyong;
	private float yAdd = 2;

	private void MadeNewEnemy()
	{
		if(StateMain.OnGame)
		{
			int enemyIndex = Random.Range(0, 6);
			// xOffset becomes 3 or -3, and the yaw tilts 8 degrees per unit, giving 180±24.
			int xOffset = Random.Range(0, 2);
			if(xOffset>0)
			{
				xOffset = 3;
			}
			else 
			{
				xOffset = -3;
			}
			GameObject go=Instantiate(standEnemy[enemyIndex],new Vector3(gameObject.transform.position.x+xOffset,gameObject.transform.position.y+1,gameObject.transform.position.z+30),rmPig.transform.rotation)as GameObject;
			go.transform.parent = enemyParent.transform;
			go.transform.localEulerAngles = new Vector3(0,180+8*xOffset,0);
		}
	}
	public GameObject aLotsOf;
	private void ALotsOfMonster()
	{	
		aLotsOf.GetComponent<TweenScale>().PlayForward();
		// The warning banner stays up for two seconds.
		Invoke("ALotsOfMonsterBack",2.0f);
	}
	
	private void ALotsOfMonsterBack()
	{
		aLotsOf.GetComponent<TweenScale>().PlayReverse();
	}
}
