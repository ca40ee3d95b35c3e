/*
 * Drives the combo feedback on the game UI: a hit-count label that hides itself after a quiet
 * spell, a combo word sprite with stacked shadow copies, a big milestone number with fireworks,
 * and a gold label that flies in and credits coins. ShowAttackTimes and ResetHitCount share
 * m_Time, so each shown hit restarts the hide countdown. The combo word and the milestone number
 * each run a chain of Invoke calls that play tweens forward, shake, then reverse. The gold label
 * runs GoldBang, then move, then GoldBang2, and the last step adds the label's number to
 * StateMain.CoinNum.
 */
using UnityEngine; 

public class HitCountControl : MonoBehaviour {

	public UILabel m_HitCountLabel; 
	public UISprite ComboSprite,ComboSpriteD;
	public UISprite CSD1,CSD2,CSD3;
	public int m_HitCount; 
	public UILabel Big;
	public GameObject fireWorks;
	
	/// <summary>
	/// Idle ticks allowed before the counter clears; at the 0.1 s tick rate that is 30 × 0.1 = 3
	/// seconds.
	/// </summary>
	public float m_HitClampCount = 30;
	public float m_InvokeTimeRate = 0.1f;
	public int m_Time;
	private int combomYanHuaNum = 20;
	/// <summary>
	/// Indexed by ShowCpmboSprite; a random pick uses 0 to 7, so eight entries are needed.
	/// </summary>
	private string[] CpmboSpriteName = { "god","killAll","niu","oh my god","power","sao","shit","tu"}; 
	int xCombo;
	public UILabel GoldNum;
	private float numAlpha,numX,numY,numXY,numScale = 40;

	void Start () { 
		if (Big != null) {
			Big.transform.localScale = new Vector3(0f,0f,0f);
		}

		if (fireWorks != null) {
			fireWorks.SetActive(false);
		}

		if(ComboSprite != null){
			ComboSprite.transform.localScale = new Vector3(0f,0f,0f);
		}

		InvokeRepeating("ResetHitCount", 0, m_InvokeTimeRate);
		
		GoldBang(19);
	} 
	 
	/// <summary>
	/// Counts idle ticks; on reaching m_HitClampCount the count clears and the object moves to
	/// world x 500, away from its shown spot. Only ShowAttackTimes sets m_Time back to zero.
	/// </summary>
	void ResetHitCount(){ 
		m_Time++;
		if (m_Time == m_HitClampCount) {
			m_Time = 0; 
			m_HitCount = 0;
			transform.position = new Vector3(500,0,0);
		} 
	} 
	
	/// <summary>
	/// Every call restarts the idle wait, but only counts above 1 reach the label and bring it back
	/// to (-314,-550).
	/// </summary>
	public void ShowAttackTimes()
    { 
        m_Time = 0; 
        if (m_HitCount > 1)
        { 
            m_HitCountLabel.text = m_HitCount.ToString();
			transform.localPosition = new Vector3(-314,-550,0);
			iTween.ShakePosition(gameObject,new Vector3(0.05f,0.05f,0f),0.1f);
        }
		
	} 

	
	/// <summary>
	/// A negative x picks a random word, as integer Random.Range excludes its upper bound; other
	/// values must be valid indices. Nothing plays unless StateMain.OnGame is set. GOIT follows
	/// after 0.3 s and GOLT 0.5 s after that.
	/// </summary>
	public void ShowCpmboSprite(int x)
	{
		if(!StateMain.OnGame) return;
		if (x < 0) {
			xCombo = Random.Range (0, 8);
		} else {
			xCombo=x;
		}
		ComboSprite.transform.localPosition = new Vector3(-520,-340,0);
		ComboSprite.spriteName = CpmboSpriteName [xCombo];
		ComboSpriteD.spriteName = CpmboSpriteName [xCombo];
		CSD1.spriteName = CpmboSpriteName [xCombo];
		CSD2.spriteName = CpmboSpriteName [xCombo];
		CSD3.spriteName = CpmboSpriteName [xCombo];
		ComboSprite.transform.GetComponent <TweenScale>().PlayForward ();
		ComboSpriteD.transform.GetComponent <TweenScale>().PlayForward ();
		Invoke ("GOIT",0.3f);
	}

	/// <summary>
	/// Stacks the shadow copies on the main sprite's spot, CSD1 stretched to 1.1 by 1.4, and shakes
	/// them twice as long as the main sprite.
	/// </summary>
	void GOIT(){
		CSD1.transform.localScale = new Vector3 (1.1f,1.4f,0f);
		CSD1.transform.localPosition = new Vector3 (-520, -340, 0);
		CSD2.transform.localScale =  CSD1.transform.localScale;
		CSD2.transform.localPosition =  CSD1.transform.localPosition;
		CSD3.transform.localScale =  CSD1.transform.localScale;
		CSD3.transform.localPosition =  CSD1.transform.localPosition;
		ComboSpriteD.transform.localScale = new Vector3 (1f,1f,0);
		ComboSpriteD.transform.localPosition = CSD1.transform.localPosition;
		iTween.ShakePosition(ComboSprite.gameObject,new Vector3(0.05f,0.05f,0f),0.4f);
		iTween.ShakePosition(ComboSpriteD.gameObject,new Vector3(0.05f,0.05f,0f),0.8f);
		iTween.ShakePosition(CSD1.gameObject,new Vector3(0.05f,0.05f,0f),0.8f);
		iTween.ShakePosition(CSD2.gameObject,new Vector3(0.05f,0.05f,0f),0.8f);
		iTween.ShakePosition(CSD3.gameObject,new Vector3(0.05f,0.05f,0f),0.8f);
		Invoke ("GOLT",0.5f);
	}

	void GOLT(){
		ComboSprite.transform.GetComponent <TweenScale>().PlayReverse ();
		ComboSpriteD.transform.GetComponent <TweenScale>().PlayReverse ();
		CSD1.transform.GetComponent <TweenScale>().PlayReverse ();
		CSD2.transform.GetComponent <TweenScale>().PlayReverse ();
		CSD3.transform.GetComponent <TweenScale>().PlayReverse ();
	}

	public void BigShowAttackTimes()
	{ 
		// Integer division then multiplication rounds down to a multiple of combomYanHuaNum: 47
		// hits → 47 / 20 = 2 → 40.
		int comboCount = m_HitCount / combomYanHuaNum;
		comboCount = comboCount * combomYanHuaNum;
			Big.text = comboCount.ToString ();
			Big.transform.localScale = new Vector3 (3f, 3f, 3f);
			Big.transform.GetComponent <TweenScale>().PlayForward ();
			
			iTween.ShakePosition(Big.gameObject,new Vector3(0.05f,0.05f,0f),0.8f);
			Big.transform.localPosition = new Vector3(-520,-380,0);
		 ViewFireWork();
		// The gold flight only restarts when move is not already repeating, so a milestone during
		// the fade-in does not reset it.
		if(!IsInvoking("move")){
		GoldBang(comboCount);
		InvokeRepeating("move",0f,0.02f);
		}
	}
	
	void ViewFireWork(){
		fireWorks.SetActive(true);
		Invoke ("KOIt", 1.8f);
		Invoke ("KOBig",0.5f);

		}
	
	void KOIt(){
	fireWorks.SetActive(false);
	}
	void KOBig(){
		Big.transform.GetComponent <TweenScale>().PlayReverse ();
	}
	void GoldBang(int num){
		GoldNum = GameObject.FindGameObjectWithTag("AddGold").GetComponent<UILabel>();
		numAlpha = 0;
		numScale = 40;
		numX = -150;
		numY = -500;
		numXY = numY/numX;
		if(GoldNum != null){
			GoldNum.text = num.ToString();
			GoldNum.GetComponent<UIWidget>().alpha = 0;
			GoldNum.transform.localScale = new Vector2 (40f,40f);
			GoldNum.transform.localPosition = new Vector2 (numX,numY);
		}
	}

	/// <summary>
	/// Each 0.02 s tick adds 0.05 alpha and takes 1 off the scale: from 40 the scale hits 1 on tick
	/// 39, is set to 0.8, and GoldBang2 starts 0.5 s later.
	/// </summary>
	void move(){
		numAlpha+=0.05f;
		numScale--;
		if(numScale<=1){
			numScale-=0.2f;
			GoldNum.transform.localScale = new Vector2 (numScale,numScale);
			CancelInvoke("move");
			InvokeRepeating("GoldBang2",0.5f,0.02f);
		}
		GoldNum.GetComponent<UIWidget>().alpha = numAlpha;
		GoldNum.transform.localScale = new Vector2 (numScale,numScale);
	}

	/// <summary>
	/// Each tick divides the position by 1.1 and shrinks the scale by 5 %; from x -150 it passes -1
	/// after 53 ticks, since 1.1^53 &gt; 150.
	/// </summary>
	void GoldBang2(){
		numX/=1.1f;
		numY/=1.1f;
		numScale*=0.95f;
		GoldNum.transform.localPosition = new Vector2 (numX,numY);
		GoldNum.transform.localScale = new Vector2 (numScale,numScale);
		if(numX>-1){
			CancelInvoke("GoldBang2");
			GoldNum.transform.localScale = new Vector2 (0,0);
			// int.Parse reads back the number GoldBang wrote, so the text must stay a plain
			// integer.
			int gold = int.Parse(GoldNum.text);
			StateMain.CoinNum+=gold;
		}
	}


} 
