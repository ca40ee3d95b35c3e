/*
 * Cycles the attached label through three Loading texts, one every m_WaitTime seconds, looping for
 * as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class LoadingAnim : MonoBehaviour {
	
	UILabel m_Lable;
	public float m_WaitTime=0.2f;

	void Start () {
	
		m_Lable=GetComponent<UILabel>();
		StartCoroutine(Anim());

	}

	IEnumerator Anim(){
		while(true){

			yield return new WaitForSeconds(m_WaitTime);
			m_Lable.text="Loading.";
			yield return new WaitForSeconds(m_WaitTime);
			m_Lable.text="Loading..";
			yield return new WaitForSeconds(m_WaitTime);
			m_Lable.text="Loading...";
		
		}
	}

	
}
