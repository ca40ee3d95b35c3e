/*
 * Plays one of three sprite sequences, chosen at random in Start, on SkillWaitSprite. It advances
 * one frame every 0.15 seconds and destroys the object once the sequence has run.
 */
using UnityEngine;

/// <summary>
/// 攻击特效
/// </summary>
public class AttackEffect : MonoBehaviour {
    //定义数组
    string[] EffectName1 = new string[]{ "a1","a2","a3","a4","a5","a6","a7"};

    string[] EffectName2 = new string[] { "b1", "b2", "b3", "b4", "b5", "b6"};

    string[] EffectName3 = new string[] { "c01", "c02", "c03" };
    
    private int frameIndex;
    private int thisLength;
    private int randomIndex = -1;//随机数的取值
    private string[] effect;
    public UISprite SkillWaitSprite;

    void Start()
    {
        effect = shishi();
        thisLength = effect.Length;
        InvokeRepeating("AttackEffectView", 0, 0.15f);//0.15秒执行一次方法
    }

    //连续播放每一种玩家部分的技能的动画
    void AttackEffectView()
    {
        // The index stops at the last frame and the destroy check runs after the sprite is set, so
        // the three c frames show c01, c02, c03, and c03 stays until the object is destroyed.
        SkillWaitSprite.spriteName = effect[System.Math.Min(frameIndex++, thisLength - 1)];
        if (frameIndex > thisLength)
        {
            Destroy(gameObject);
        }
    }
    
    //1、2、3随机数的取值
    private string[] shishi()
    {
        randomIndex = Random.Range(1, 4);
        if (randomIndex == 1)
        {
            return EffectName1;
        }
        if (randomIndex == 2)
        {
            return EffectName2;
        }        
        return EffectName3;
    }

    private void Suicide()
    {
        print("这里会执行吗");
        Destroy(gameObject);
    }
}
