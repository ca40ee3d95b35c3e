/*
 * Spawns one random prop while a game is running, and on a repeating timer sets
 * StateMain.ProductionCan to signal that a spawn may happen; Production is called from outside
 * with the target position and facing.
 */
using UnityEngine;

public class PropProductionControl : MonoBehaviour
{
    public GameObject m_Magnet;
    public GameObject m_Star;
    public GameObject m_Superman;
    public GameObject m_Vehicles;

    public static GameObject m_Parent;

    public Vector3 m_ProductionPos;

    public float m_StartTime = 1f;
    public float m_RepeatRate = 30f;

    private int m_RandomValue;
    public GameObject m_MoveParent;
    void Start()
    {
        InvokeRepeating("ProductionCan",m_StartTime,m_RepeatRate);
    }

    /// <summary>
    /// 道具按概率生产
    /// </summary>
    /// <param name="needCol">生产在达标栏的哪一列</param>
    /// <param name="angle">方向，0，90，-90</param>
    public void Production(Vector3 needCol,float angle)
    {
        if (StateMain.OnGame)
        {
            // Integer Random.Range excludes the upper bound, so the value is 2, 3 or 4 with equal
            // odds: star, superman or vehicles.
            m_RandomValue = Random.Range(2, 5);
            GameObject prop = null;
            switch (m_RandomValue)
            {
                case 1: break;
                case 2: prop = Instantiate(m_Star) as GameObject; break;
                case 3: prop = Instantiate(m_Superman) as GameObject; break;
                case 4: prop = Instantiate(m_Vehicles) as GameObject; break;

            }
            if (m_RandomValue == 4)
            {
                m_ProductionPos = new Vector3(0f, 0.7f, 0);
            }
            else
            {
                m_ProductionPos = new Vector3(0f, 1f, 0);
            }
            // Set before parenting, so needCol acts as a world position, and it is kept when the
            // prop joins m_MoveParent.
            prop.transform.localPosition = needCol;
            prop.transform.localScale = new Vector3(4f, 4, 4f);
            prop.transform.localEulerAngles = new Vector3(0f, angle, 0f);
            prop.transform.parent = m_MoveParent.transform;
        }
        

    }

    void ProductionCan()
    {
        StateMain.ProductionCan = true;
    }
}
