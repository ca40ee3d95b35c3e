/*
 * Each frame copies StateMain's coin count, distance and skill power into the HUD. Once SkillPower
 * reaches 1 the bar is clamped full and StateMain.RushCan is set.
 */
using UnityEngine;
using JsonFx.Json;

public class GameControl : MonoBehaviour
{

    public UILabel Mm;
    public UILabel Gold;
    public UISprite SkillBar;
    public UILabel skillNum;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Gold.text = StateMain.CoinNum.ToString();
        Mm.text = ((int)StateMain.GameM).ToString();
        if (StateMain.SkillPower >= 1)
        {
            SkillBar.fillAmount = 1;
            StateMain.RushCan = true;
        }
        else
            SkillBar.fillAmount = StateMain.SkillPower;
        // The percentage is derived from the fill and truncated, e.g. a fill of 0.456 shows "45
        // %".
        skillNum.text = (int)(SkillBar.fillAmount * 100) + " %";
    }


}
