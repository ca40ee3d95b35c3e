/*
 * Fills the shared StateMain.rps list with eleven random prop definitions, each with a name,
 * value, weight and type string. initProps only appends, so every call, including the one from
 * Start, adds eleven more entries.
 */
using UnityEngine;

/// <summary>
/// 随机道具
/// </summary>
public class RandomProps : MonoBehaviour
{

    private int idA;
    private RandomPropsT rp;
    void Start()
    {
        initProps();
    }
    public void initProps()
    {
        // A fresh RandomPropsT is created before each entry, so each list element is a separate
        // object even though rp is reused.
        rp = new RandomPropsT();
        rp.itemName = "飞行火箭100米";
        rp.value = 100;
        // The Probability values of all eleven entries total 53: 5+5+10+3+2+10+3+1+10+3+1.
        rp.Probability = 5;
        rp.itemType = "fly";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "防护罩1次";
        rp.value = 1;
        rp.Probability = 5;
        rp.itemType = "shield";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "死亡火箭200米";
        rp.value = 200;
        rp.Probability = 10;
        rp.itemType = "deadFly";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "死亡火箭500米";
        rp.value = 500;
        rp.Probability = 3;
        rp.itemType = "deadFly";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "死亡火箭1000米";
        rp.value = 1000;
        rp.Probability = 2;
        rp.itemType = "deadFly";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "得分加成+10%";
        rp.value = 10;
        rp.Probability = 10;
        rp.itemType = "score";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "得分加成+30%";
        rp.value = 30;
        rp.Probability = 3;
        rp.itemType = "score";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "得分加成+60%";
        rp.value = 60;
        rp.Probability = 1;
        rp.itemType = "score";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "金币加成+10%";
        rp.value = 10;
        rp.Probability = 10;
        rp.itemType = "gold";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "金币加成+30%";
        rp.value = 30;
        rp.Probability = 3;
        rp.itemType = "gold";
        StateMain.rps.Add(rp);
        rp = new RandomPropsT();
        rp.itemName = "金币加成+50%";
        rp.value = 50;
        rp.Probability = 1;
        rp.itemType = "gold";
        StateMain.rps.Add(rp);

    }
}
/// <summary>
/// One prop definition; value repeats the number in itemName: distance for the fly and deadFly
/// types, a count for shield, a percentage for score and gold.
/// </summary>
public class RandomPropsT
{
    public string itemName;
    public float value;
    public float Probability;
    private int itemId;

    public string itemType;//道具类型

    /// <summary>
    /// Returns the weight unchanged.
    /// </summary>
    public float getProbability()
    {
        return Probability;
    }
}
