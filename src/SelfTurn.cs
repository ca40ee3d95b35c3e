/*
 * Spins the object each frame by whole-degree steps per axis fixed at start, e.g. x from -30 to
 * 79.
 */
using UnityEngine;

public class SelfTurn : MonoBehaviour
{
    private int x;
    private int y;
    private int z;

	void Start ()
    {
        x = Random.Range(-30, 80);
        y = Random.Range(11, 110);
        z = Random.Range(-50, 25);
    }

	void Update ()
	{
        transform.Rotate(new Vector3(x, y, z));
    }
}
