/*
 * Once at start, stretches each listed object's local scale and position per axis by screen size
 * over a 640×960 reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScaleObject : MonoBehaviour
{
    public List<GameObject> m_Gos;
    public float m_OriginalX = 640f;
    public float m_OriginalY = 960f;
    public float m_X;
    public float m_Y;
    private Vector3 v3;

	void Start ()
	{
	    // 1280×1920 gives factors 2 and 2, moving (10, 20) to (20, 40); z scale becomes 1 and z
	    // position 0.
	    m_X =  Screen.width/m_OriginalX;
	    m_Y =  Screen.height/m_OriginalY;
	    foreach (GameObject go  in m_Gos)
	    {
	        Debug.Log("11");
	        go.transform.localScale = new Vector3(go.transform.localScale.x*m_X, go.transform.localScale.y*m_Y, 1);
	        v3 = new Vector3(go.transform.localPosition.x*m_X, go.transform.localPosition.y*m_Y, 0);
	        go.transform.localPosition = v3;
	    }
	}
}
