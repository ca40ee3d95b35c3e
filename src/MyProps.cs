/*
 * Runs a gold shop for four props, each counted under its own PlayerPrefs key (Mystery, Fly,
 * Protect, DeathRush). Every buy handler first checks the price against "goldNum" and, when gold
 * is short, shows only the buy-gold prompt. Otherwise it deducts the price, writes the cached
 * count plus one and calls RefreshNum, which reloads all four counts and redraws them through
 * ViewNum. The mystery purchase also draws a prop from StateMain.rps by weighted probability and
 * stores it in StateMain.myRP and the "SMZF" key.
 */
using UnityEngine;
using System.Collections;

public class MyProps : MonoBehaviour {
	//战机上的数量
 	public UILabel prop1;
	public UILabel prop2;
	public UILabel prop3;
	public UILabel prop5;

	//商店按钮
	public GameObject button1;//mystery
	public GameObject button2;//Fuel
	public GameObject button3;//protect
	public GameObject button5;//rush

 	/// <summary>
 	/// Cached counts from the last RefreshNum; purchases write these plus one, so they are
 	/// refreshed after every write.
 	/// </summary>
 	private int propNum1;
	private int propNum2;
	private int propNum3;
	private int propNum5;
    public UILabel randomProps;

    public Transform m_PrompMessageChild;
	public GameObject m_ShopPanels;//商店面板
	public GameObject m_Tips;
	public UISprite m_Tips2Sprite;
	public UILabel m_Tips2Label;

	/// <summary>
	/// When set, Start zeroes the Fly, Protect and DeathRush counts; the Mystery count is left as
	/// is.
	/// </summary>
	public bool m_IsTest = false;

	private float suiji;
	private RandomPropsT rpt;
	private string propsName;

    private GameObject m_TempBtn;
    /// <summary>
    /// Counts mystery purchases in this scene and decides whether the tip is opened for the first
    /// time or re-shown.
    /// </summary>
    public int m_TempMarkup = 0;
	
	void Start () {
		if(m_IsTest)
        {
            PlayerPrefs.SetInt("Protect", 0);
            PlayerPrefs.SetInt("Fly", 0);
            PlayerPrefs.SetInt("DeathRush", 0);
        }
		UIEventListener.Get(button1).onClick = BuyMystery;
		UIEventListener.Get(button2).onClick = BuyFly;
		UIEventListener.Get(button3).onClick = BuyProtect;
		UIEventListener.Get(button5).onClick = BuyDeathRush;
		RefreshNum();
        // Clears any earlier mystery result so the scene starts with no drawn prop until
        // BuyMystery runs.
        PlayerPrefs.SetString("SMZF", string.Empty);
        StateMain.myRP = null;

		
	}

	private void ViewNum()
	{
		// Counts below zero are shown as 0.
		propNum1 = propNum1 <= 0 ? 0 : propNum1;
		propNum2 = propNum2 <= 0 ? 0 : propNum2;
		propNum3 = propNum3 <= 0 ? 0 : propNum3;
		propNum5 = propNum5 <= 0 ? 0 : propNum5;
		
		prop1.text = propNum1+string.Empty;
		prop2.text = propNum2+string.Empty;
		prop3.text = propNum3+string.Empty;
		prop5.text = propNum5+string.Empty;
	}

	private void BuyMystery(GameObject btn)//神秘祝福
	{
        if (PlayerPrefs.GetInt("goldNum") < 500)
        {
            if (m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
            }
            if (m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
            }
            if (!m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.SetActive(true);
            }
            m_PrompMessageChild.parent.GetComponent<TweenScale>().PlayForward();
		    Debug.Log ("金币不够");
		}
		else 
		{
			PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum")-500);
		    print("神秘祝福");
		    // Integer overload, so seed is 0 to 52 inclusive.
		    int seed = Random.Range(0,53);
		    Debug.Log ("seed=================="+seed+"StateMain.rps.Count:"+StateMain.rps.Count);
		    print("  ___________  "+StateMain.rps.Count);
			// Cumulative walk: the first entry whose running probability total exceeds seed wins.
			// With weights 10, 20, 23, a seed of 15 passes 10 and stops at 30, picking the second
			// entry.
			for (int i = 0; i < StateMain.rps.Count; i++) 
			{
				rpt = StateMain.rps[i];
		        suiji += rpt.Probability;
		        Debug.Log ("suiji===================="+suiji);
			    if(seed<suiji)
			    {
                    Debug.Log("iiiiiiiiiii"+i+"--------------seed<<<<<<<<<<<<<<<<<<<<<<<<<<<<<suiji"+suiji);
				    propsName =StateMain.rps[i].itemName;
				    StateMain.myRP = StateMain.rps[i];
				    // The running total is reset only when an entry is picked.
				    suiji = 0;
				    break;
				}
			}
			
			print(" suiji : " +suiji+ "  name : "+propsName+" StateMain.myRP : "+StateMain.myRP);
			PlayerPrefs.SetString("SMZF",propsName);
            randomProps.text = propsName;
			
			PlayerPrefs.SetInt("Mystery",propNum1+1);
			RefreshNum();
            // Outside the GameOver scene the tip tween shows the result, and the button is locked
            // for one second until PlayReverse re-enables it.
            if (Application.loadedLevelName != "GameOver")
            {
                m_TempMarkup++;
                // From the second purchase on, the visible tip is first shrunk and PlayReverse
                // opens it again a second later, so the new result is shown afresh.
                if (m_TempMarkup > 1)
                {
                    btn.collider.enabled = false;
                    m_TempBtn = btn;
                    m_Tips.GetComponent<TweenScale>().PlayReverse();
                    Invoke("PlayReverse", 1.0f);
                }
                else
                {
                    btn.collider.enabled = false;
                    m_TempBtn = btn;
                    m_Tips.GetComponent<TweenScale>().PlayForward();
                    Invoke("PlayReverse", 1.0f);
                }
            }
		}
	}
    /// <summary>
    /// Invoked by name one second after a mystery purchase; re-enables the stored button and
    /// re-opens the tip only for repeat purchases.
    /// </summary>
    void PlayReverse()
    {
        m_TempBtn.collider.enabled = true;
        if (m_TempMarkup > 1)
        {
            m_Tips.GetComponent<TweenScale>().PlayForward();
        }
    }

	private void BuyFly(GameObject btn)//燃料
	{
        // Fuel costs 300 gold; the success message starts before the gold is taken.
        if (PlayerPrefs.GetInt("goldNum") < 300)
        {
            if (m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
            }
            if (m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
            }
            if (!m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.SetActive(true);
            }
            m_PrompMessageChild.parent.GetComponent<TweenScale>().PlayForward();
			Debug.Log ("金币不够");
		}
		else 
		{
			StartCoroutine(BuyMsg("购买飞行火箭成功。"));
			PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum")-300);
			PlayerPrefs.SetInt("Fly",propNum2+1);
			RefreshNum();
		}
	}
	
	/// <summary>
	/// Fades the tip sprite and label in, holds them for 2.3 s, then fades them out.
	/// </summary>
	private IEnumerator BuyMsg(string msg)
	{
		m_Tips2Label.text = msg;
		m_Tips2Sprite.GetComponent<TweenAlpha>().PlayForward();
		m_Tips2Label.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2.3f);
		m_Tips2Sprite.GetComponent<TweenAlpha>().PlayReverse();
		m_Tips2Label.GetComponent<TweenAlpha>().PlayReverse();
	}

	private void BuyProtect(GameObject btn)//防护罩
	{
        if (PlayerPrefs.GetInt("goldNum") < 300)
        {
            if (m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
            }
            if (m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
            }
            if (!m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.SetActive(true);
            }
            m_PrompMessageChild.parent.GetComponent<TweenScale>().PlayForward();
			Debug.Log ("金币不够");
		}
		else 
		{
			// When IsOKNewbieGuide is 2 the shield is granted without taking gold, though the 300
			// gold check above still applies.
			int bai=PlayerPrefs.GetInt("IsOKNewbieGuide");
			StartCoroutine(BuyMsg("购买防护罩成功。"));
			Debug.Log("IsOKNewbieGuide=="+bai);
			if(bai!=2)
			{
				PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum")-300);
			}
		   
			PlayerPrefs.SetInt("Protect",propNum3+1);
			RefreshNum();
		}
	}

	private void BuyDeathRush(GameObject btn)//死亡火箭
	{
        if (PlayerPrefs.GetInt("goldNum") < 800)
        {
            if (m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
            }
            if (m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
            }
            if (!m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.activeSelf)
            {
                m_PrompMessageChild.FindChild("BuyGlodMessage").gameObject.SetActive(true);
            }
            m_PrompMessageChild.parent.GetComponent<TweenScale>().PlayForward();
            Debug.Log("金币不够");
		}
		else 
		{
			StartCoroutine(BuyMsg("购买死亡火箭成功。"));
			PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum")-800);
			PlayerPrefs.SetInt("DeathRush",propNum5+1);
			RefreshNum();
		}
	}

	/// <summary>
	/// Reloads all four counts from PlayerPrefs, so the labels follow the stored values rather than
	/// the cache.
	/// </summary>
	private void RefreshNum()
	{
		propNum1 = PlayerPrefs.GetInt("Mystery");
		propNum2 = PlayerPrefs.GetInt("Fly");
		propNum3 = PlayerPrefs.GetInt("Protect");
		propNum5 = PlayerPrefs.GetInt("DeathRush");
		ViewNum();
	}
}
