/*
 * Removes its GameObject two seconds after Start by invoking SelfDeath.
 */
using UnityEngine;

public class DranoVex_MagicPoofDestroy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    
	    Invoke("SelfDeath", 2);
	}
    
    private void SelfDeath() {
        Destroy(gameObject);
    }
}
