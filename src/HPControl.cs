/*
 * Shows hit points as hearts: each two points light one red heart, and an odd point lights one
 * white heart after them.
 */
using UnityEngine;

public class HPControl : MonoBehaviour {
	/** 白心 */
	public GameObject[] m_Checkmark1s;
	/** 红心 */
	public GameObject[] m_Checkmark2s;
	public void UpdateBlood (int hp) 
	{
		if(hp < 0)
		{
			return;	
		}
		// For example, hp 5 lights red hearts 0 and 1 and white heart 2. A negative hp returns
		// early and leaves the display unchanged.
		int hp2 = hp / 2;
		int hp1 = 0;

		//获取当前激活的心
		for(int i = 0;i < m_Checkmark1s.Length;i++)
		{
			if(m_Checkmark1s[i].activeSelf)
			{
				m_Checkmark1s[i].SetActive(false);
			}
			if(m_Checkmark2s[i].activeSelf)
			{
				m_Checkmark2s[i].SetActive(false);
			}
		}

		for(;hp1 < hp2;hp1++)
		{
			m_Checkmark2s[hp1].SetActive(true);
			
		}
		int hp0 = hp % 2;
		if(hp0 == 1)
		{
			m_Checkmark1s[hp1].SetActive(true);
		}
		
		
	}
}
