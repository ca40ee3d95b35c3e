/*
 * Shows the player's level screen and sells the next level for gold. The level is kept in the
 * "playLv" PlayerPrefs key and gold in "goldNum". Start and each upgrade click reload the level
 * and read the next level's cost from StateMain.ExpJin at index level minus one. They then call
 * initN to redraw the labels and sliders. Level 100 is the cap.
 */
using UnityEngine;
using System.Collections;

public class MyInfo : MonoBehaviour {
	public UILabel lv;
	public UILabel skill1;
	public UILabel skill2;
	public UILabel skill3;
	public UILabel skill4;

	public UISlider skill1Slider;
	public UISlider skill2Slider;
	public UISlider skill3Slider;
	public UISlider skill4Slider;

	public UILabel score;
	public UILabel gold;
	public UILabel needGold;
	public GameObject up;
	public UISprite bg;

    public Transform prompMessageChild;
    
	private int playerLv;
	private HPControl hp;
	/// <summary>
	/// Gold cost of the next level, taken from StateMain.ExpJin[playerLv-1]; it stays 0 while the
	/// level is 0, so that first upgrade passes the gold check.
	/// </summary>
	private int needGlod;
    //升级特效
    public GameObject m_UpLevelEffect;
    public Transform m_UpLevelParent;

	// Use this for initialization
	public void Start () {
		playerLv = PlayerPrefs.GetInt("playLv");
	    print("~~~~~~~~~~~ "+playerLv);
		if(playerLv > 0)
		{
			needGlod = (int)StateMain.ExpJin[playerLv-1];
		}
		initN();
		
		up = GameObject.Find("ButtonUP");
		UIEventListener.Get(up).onClick = UpP;
		// At the level cap the button starts disabled and greyed.
		if(playerLv == 100)
		{
			up.collider.enabled = false;
			up.GetComponent<UIButton>().UpdateColor(false,false);
		}
	}
	
	private float skillTimeNum;
	
	private void UpP(GameObject btn)
	{
        if (hp == null)
        {
            hp = GameObject.FindGameObjectWithTag("HPControl").GetComponent<HPControl>();
        }
        // The blood bonus uses the level before this click: level 25 gives 25/10+2 = 4. It is sent
        // on every click, before the gold check.
        int blood = PlayerPrefs.GetInt("playLv") / 10 + 2;
        hp.UpdateBlood(blood);
		playerLv = PlayerPrefs.GetInt("playLv");
        if (playerLv > 0)
        {
            needGlod = (int)StateMain.ExpJin[playerLv - 1];
        }
		print ("_____________ "+needGlod);
		int glod = PlayerPrefs.GetInt("goldNum");
		if(playerLv < 100)
		{
            // When gold is short, the other two purchase prompts are hidden so only the gold
            // prompt shows, and then the prompt container's scale tween plays.
            if(glod < needGlod)
			{
                if (prompMessageChild.FindChild("BuyDiamondMessage").gameObject.activeSelf)
                {
                    prompMessageChild.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
                }
                if (prompMessageChild.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
                {
                    prompMessageChild.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
                }
                if (!prompMessageChild.FindChild("BuyGlodMessage").gameObject.activeSelf)
                {
                    prompMessageChild.FindChild("BuyGlodMessage").gameObject.SetActive(true);
                }
                prompMessageChild.parent.GetComponent<TweenScale>().PlayForward();
			}
            else
            {
                //升级特效
                btn.collider.enabled = false;
                // The button stays disabled until DestoryObj re-enables it after 0.5 s, which
                // blocks repeat clicks while the effect plays.
                GameObject tempLevelEffect = Instantiate(m_UpLevelEffect) as GameObject;
                tempLevelEffect.transform.parent =m_UpLevelParent;
                tempLevelEffect.transform.localPosition = new Vector3(-551,-42,-577);
                
                StartCoroutine(DestoryObj(tempLevelEffect, btn));
                // Gold is spent and the raised level saved at once; only the visual cleanup waits
                // for the coroutine.
                PlayerPrefs.SetInt("goldNum", glod - needGlod);
                playerLv += 1;
                PlayerPrefs.SetInt("playLv",playerLv);
                print(" 你升级了  " + PlayerPrefs.GetInt("playLv"));
            }
		}
		else 
		{
			btn.transform.FindChild("Up_Label").GetComponent<UILabel>().text = "已满级";
			btn.collider.enabled = false;
			btn.GetComponent<UIButton>().UpdateColor(false,false);
		}
		initN();
	}

    IEnumerator DestoryObj(GameObject go,GameObject btn)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(go);
        btn.GetComponent<UIButton>().UpdateColor(true, true);
        btn.collider.enabled = true;
    }

	private void initN()
	{
		print(" playerLv : "+playerLv+" needGlod : "+needGlod);
		// needGlod acts as a flag here: once a cost is known it is re-read for the current level,
		// so after UpP raises playerLv the label shows the new level's cost.
		if(needGlod>0)
		{
			needGlod = (int)StateMain.ExpJin[playerLv-1];
		}
		else
		{
			needGlod = 0;
		}
		lv.text = string.Empty+playerLv;


		// Integer division runs first, so the bonus grows in 0.2 s steps per ten levels: level 37
		// gives 3*0.2 = 0.6, and level 100 reaches the 2 s cap.
		skillTimeNum = (playerLv/10) * 0.2f; //10级增加一点  等级增加技能时间
		print("  skillTimeNum : "+skillTimeNum);
		skillTimeNum = skillTimeNum < 2 ? skillTimeNum : 2; //最大2s
		skill1.text = string.Empty+(5+skillTimeNum)+"s";
		skill2.text = string.Empty+(5+skillTimeNum)+"s";
		skill3.text = string.Empty+(5+skillTimeNum)+"s";
		skill4.text = string.Empty+(5+skillTimeNum)+"s";

		// Sliders show the bonus as a 0 to 1 fraction of the 2 s cap.
		skill1Slider.value = skillTimeNum/2;
		skill2Slider.value = skillTimeNum/2;
		skill3Slider.value = skillTimeNum/2;
		skill4Slider.value = skillTimeNum/2;

		score.text = gold.text = playerLv+string.Empty;
		if(playerLv<100)
		{
			needGold.text = string.Empty+needGlod;
			print("  needGlod: _____________________"+needGlod);
		}
		else 
		{
			needGold.text = "-----";
			bg.alpha = 100;
		}
	}
}
