/*
 * Connects the main menu buttons to the activity controller: each click handler calls
 * ac.myViewShow with one StateMain view constant. Handlers are attached once in Start through
 * UIEventListener, so the button fields must be assigned before that.
 */
using UnityEngine; 

public class MainControl : MonoBehaviour{ 

    public GameObject[] m_GameMenuButton;

    public ActivityControl ac;
    public ShopControl sc;

    public GameObject coinAddBtn;
    public GameObject heartAddBtn;
    public GameObject coinAddBtnRL;
    public GameObject heartAddBtnRL;

    public GameObject info_Button, leader_Button,  seting_Button,  shop_Button,  start_Button;

    void Start()
    {

        UIEventListener.Get(coinAddBtn).onClick = CoinAddClick;
        UIEventListener.Get(info_Button).onClick = EnterInfo;
        UIEventListener.Get(seting_Button).onClick = EnterSeting;
        UIEventListener.Get(shop_Button).onClick = EnterShop;
        UIEventListener.Get(start_Button).onClick = EnterStart;

        // The chained assignment gives both coin buttons, and below both heart buttons, one shared
        // handler, replacing what coinAddBtn received above.
        UIEventListener.Get(coinAddBtn).onClick = UIEventListener.Get(coinAddBtnRL).onClick = EnterShopCoin;
        UIEventListener.Get(heartAddBtn).onClick = UIEventListener.Get(heartAddBtnRL).onClick = EnterShopHeart;
    }

    private void CoinAddClick(GameObject button)
    {
        ac.myViewShow(StateMain.showMain);
    }

    private void HeartAddClick(GameObject button)
    {
        ac.myViewShow(StateMain.showMain);
    }


    private void EnterInfo(GameObject button)
    {

        ac.myViewShow(StateMain.showMyInfo);
    }

    private void EnterLeader(GameObject button)
    {
        ac.myViewShow(StateMain.showMyInfo);
    }

    private void EnterSeting(GameObject button)
    {
        ac.myViewShow(StateMain.showSeting);
    }

    private void EnterShop(GameObject button)
    {
        ac.myViewShow(StateMain.showShop);
    }

    /// <summary>
    /// Hides every menu button before showing the showBuyProp view; each array slot must hold an
    /// object.
    /// </summary>
    private void EnterStart(GameObject button)
    {
        for (int i = 0; i < m_GameMenuButton.Length; i++)
        {
            m_GameMenuButton[i].SetActive(false);
        }
        ac.myViewShow(StateMain.showBuyProp);
    }

    private void EnterShopCoin(GameObject button)
    {
        Debug.Log("点击了 金子购买");
        ac.myViewShow(StateMain.showShop);
    }

    private void EnterShopHeart(GameObject button)
    {
        Debug.Log("点击了 心形购买");
        ac.myViewShow(StateMain.showShop);
    }

	
}
