/*
 * Cycles three UISpriteAnimation components in turn and spawns bubble copies on a timer.
 * AnimationGroup waits 2, 3 and 3 seconds between switches. Each time, it resets the finished
 * animation's sprite to its first frame before disabling it and enabling the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteAnimationControl : MonoBehaviour 
{
    public UISpriteAnimation m_YanJing;
    public UISpriteAnimation m_ZhuBi;
    public UISpriteAnimation m_XingXing;
    public UISpriteAnimation m_FeiDie;

    public Transform m_Parent;

    public List<GameObject> m_QiPaoList;

    public float m_CreateQiPaoRate = 30f;

    void Start()
    {
        // The rate is read once here, so later changes to m_CreateQiPaoRate have no effect. The
        // first spawn comes after one second.
        InvokeRepeating("QiBaoFactory", 1f, m_CreateQiPaoRate);

        StartCoroutine(AnimationGroup());
    }

    IEnumerator AnimationGroup()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            m_YanJing.gameObject.GetComponent<UISprite>().spriteName = "yanjing0001";
            m_YanJing.enabled = false;
            m_ZhuBi.enabled = true;

            yield return new WaitForSeconds(3f);
            m_ZhuBi.gameObject.GetComponent<UISprite>().spriteName = "zhubi0001";
            m_ZhuBi.enabled = false;
            m_XingXing.enabled = true;

            yield return new WaitForSeconds(3f);
            m_XingXing.gameObject.GetComponent<UISprite>().spriteName = "xingxing0001";
            m_XingXing.enabled = false;
            m_YanJing.enabled = true;
        }
    }

    void QiBaoFactory()
    {
        for (int i = 0; i < m_QiPaoList.Count; i++)
        {
            GameObject go = Instantiate(m_QiPaoList[i]) as GameObject;
            go.transform.parent = m_Parent;
            // Reparenting keeps world scale, so the local scale is reset to 1 afterwards.
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
