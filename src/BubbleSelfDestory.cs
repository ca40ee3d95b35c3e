/*
 * Destroys the object once its local y reaches 1170, checking every 50th frame.
 */
using System;
using UnityEngine;

public class BubbleSelfDestory : MonoBehaviour
{
	private void Update()
	{
		if (Time.frameCount % 50 == 0 && transform.localPosition.y >= 1170f)
		{
			Destroy(gameObject);
		}
	}
}
