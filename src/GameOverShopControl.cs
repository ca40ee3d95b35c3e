/*
 * Drives the three shop buttons on the results screen. Start greys out and disables the collider
 * of each button whose PlayerPrefs purchase flag is 1; the bundle flag disables all three. The Buy
 * methods pass a product code to PurchaseProxy.Billing when a PurchaseProxy exists in the scene.
 * Update polls PlayerPrefs "BuyIsSuccess". When it holds one of the three codes, Update disables
 * that button, saves its flag, adds gold, sets item flags and clears the string, so each success
 * is rewarded once.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 类名:GameOverShopControl
 * 
 * 作用:游戏结算界面中商店的对象脚本控制中心(选择购买的商品编号,写入到本地存储.购买成功则赠送金币)
 * */
public class GameOverShopControl : MonoBehaviour {
	/** 各物品的Code值 */
	public string m_IapID;

	/** 购买成功后保存信息的对象名 */
	public string m_ObjName;

	/** 购买成功后保存信息的对象的方法名 */
	public string m_FunName;

	/** 购买成功后保存信息的对象的值 */
	public string m_ValName;

	/** 初始化遮罩 */
	public GameObject m_WaitingMarsk;
	/** 遮罩层位置 */
	public Transform m_WaitingMarskParent;
	/** 提示窗口 */
	public GameObject m_TipWindow;

	/** 冰心按钮集合 */
	public GameObject m_BinXinButton;
	/** 巨舞吧按钮集合 */
	public GameObject m_JuWuBaButton;
	/** 超值大礼包按钮集合 */
	public GameObject m_DaLiBaoButton;

	/** 游戏主脚本控制中心 */
	private PurchaseProxy m_PurchaseProxy;

	private static Dictionary<string,int> bj;

	// Use this for initialization
	void Start () {

		//为场景查找预加载的脚本
		m_PurchaseProxy = FindObjectOfType<PurchaseProxy>();

		//获取3个商品的购买状态,如果已经购买则禁用点击事件
		int IceBuy = PlayerPrefs.GetInt("ShopBinXinX1");
		int BigBuy = PlayerPrefs.GetInt("ShopJuWuBaX1");
		int CanyouBuy = PlayerPrefs.GetInt("ShopDaLiBaoX1");

		// Checking collider.enabled first skips the colour update for a button that is already
		// disabled.
		if(1 == IceBuy && m_BinXinButton.GetComponent<UIButton>().collider.enabled)
		{
			m_BinXinButton.GetComponent<UIButton>().UpdateColor(false,false);
			m_BinXinButton.GetComponent<UIButton>().collider.enabled = false;
		}
		if(1 == BigBuy && m_JuWuBaButton.GetComponent<UIButton>().collider.enabled)
		{
			m_JuWuBaButton.GetComponent<UIButton>().UpdateColor(false,false);
			m_JuWuBaButton.GetComponent<UIButton>().collider.enabled = false;
		}
		//大礼包有点不同
		if(1 == CanyouBuy )
		{
			if(m_BinXinButton.GetComponent<UIButton>().collider.enabled)
			{
			m_BinXinButton.GetComponent<UIButton>().UpdateColor(false,false);
			m_BinXinButton.GetComponent<UIButton>().collider.enabled = false;
			}
			if(m_JuWuBaButton.GetComponent<UIButton>().collider.enabled)
			{
			m_JuWuBaButton.GetComponent<UIButton>().UpdateColor(false,false);
			m_JuWuBaButton.GetComponent<UIButton>().collider.enabled = false;
			}
			if(m_DaLiBaoButton.GetComponent<UIButton>().collider.enabled)
			{
				m_DaLiBaoButton.GetComponent<UIButton>().UpdateColor(false,false);
				m_DaLiBaoButton.GetComponent<UIButton>().collider.enabled = false;
			}
		}

	}

	/*=============================================================商店购买控制*/
	/** 购买冰心 */
	public void BuyBingXin()
	{
		if(m_PurchaseProxy)
		{
			// Billing is called statically; the instance found in Start only confirms that a
			// PurchaseProxy exists in the scene.
			PurchaseProxy.Billing("009");
		}
		else
		{
			Debug.LogError("No Find PurchaseProxy GameObject");
		}
	}
	/** 创建等待遮罩 */
	private void CreateMask()
	{
		// Places a copy of the waiting mask under m_WaitingMarskParent at the world origin with
		// unit local scale.
		GameObject go =(GameObject) Instantiate(m_WaitingMarsk);
		go.transform.parent = m_WaitingMarskParent;
		go.transform.position = new Vector3(0,0,0);
		go.transform.localScale = new Vector3(1f,1f,1f);
	}

	/** 购买巨舞吧 */
	public void BuyJuWuBa()
	{
		if(m_PurchaseProxy)
		{
			PurchaseProxy.Billing("010");
		}
		else
		{
			Debug.LogError("No Find PurchaseProxy GameObject");
		}
	}

	/** 购买大礼包 */
	public void BuyDaLiBao()
	{
		if(m_PurchaseProxy)
		{
			PurchaseProxy.Billing("011");
		}
		else
		{
			Debug.LogError("No Find PurchaseProxy GameObject");
		}
	}
	/** 用于判断商品购买成功后实时更新UI状态 */
	void Update()
	{
		// Polling every 10th frame means a stored success code waits at most 9 frames before it is
		// handled.
		if(Time.frameCount % 10 == 0)
		{
			// Any other value, including the empty string written after handling, leaves
			// everything unchanged.
			string IsBuySuccess = PlayerPrefs.GetString("BuyIsSuccess");
			switch(IsBuySuccess)
			{
			case "009"://带加楼的骑士冰心锤   buyice
				//1. Disable
				if(m_BinXinButton.GetComponent<UIButton>().collider.enabled)
				{
				m_BinXinButton.GetComponent<UIButton>().UpdateColor(false,false);
				m_BinXinButton.GetComponent<UIButton>().collider.enabled = false;
				}
				// This flag uses the key that Start reads, so the button stays disabled on later
				// visits.
				PlayerPrefs.SetInt("ShopBinXinX1",1);

				//2. give gold
				PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum") + 5000);
				//3. "BuySuccess String To null"
				PlayerPrefs.SetString("BuyIsSuccess",string.Empty);

				//last stype proper prop SkillAddition

				PlayerPrefs.SetInt("BuyIce",1);
				break;

			case "010":

				//1. Disable
				if(m_JuWuBaButton.GetComponent<UIButton>().collider.enabled)
				{
					m_JuWuBaButton.GetComponent<UIButton>().UpdateColor(false,false);
					m_JuWuBaButton.GetComponent<UIButton>().collider.enabled = false;
				}
				PlayerPrefs.SetInt("ShopJuWuBaX1",1);

				//2. give gold
				PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum") + 10000);
				//3. "BuySuccess String To null"
				PlayerPrefs.SetString("BuyIsSuccess",string.Empty);

				//last stype proper prop SkillAddition
				PlayerPrefs.SetInt("BuyBig",1);
				break;
			case "011":

				//1. Disable
				if(m_DaLiBaoButton.GetComponent<UIButton>().collider.enabled)
				{
					m_DaLiBaoButton.GetComponent<UIButton>().UpdateColor(false,false);
					m_DaLiBaoButton.GetComponent<UIButton>().collider.enabled = false;
				}
				// The codes add 5000, 10000 and 30000 gold respectively; only the bundle sets all
				// three item flags.
				PlayerPrefs.SetInt("ShopDaLiBaoX1",1);

				//2. give gold
				PlayerPrefs.SetInt("goldNum",PlayerPrefs.GetInt("goldNum") + 30000);
				//3. "BuySuccess String To null"
				PlayerPrefs.SetString("BuyIsSuccess",string.Empty);

				//last stype proper prop SkillAddition

				PlayerPrefs.SetInt("BuyIce",1);
				PlayerPrefs.SetInt("BuyLighting",1);
				PlayerPrefs.SetInt("BuyBig",1);
				break;
			}
		}
	}
}
