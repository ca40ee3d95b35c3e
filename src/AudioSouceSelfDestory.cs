/*
 * Destroys its own GameObject half a second after it starts.
 */
using System;
using UnityEngine;

public class AudioSouceSelfDestory : MonoBehaviour
{
	private void Start()
	{
		Invoke("DestroySelf", 0.5f);
	}

	private void DestroySelf()
	{
		Destroy(gameObject);
	}
}
