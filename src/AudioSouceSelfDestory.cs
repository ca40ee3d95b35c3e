/*
 * Destroys its own GameObject half a second after it starts.
 */
using System;
using UnityEngine;

public class AudioSouceSelfDestory : MonoBehaviour
{
	private void Start()
	{
		base.Invoke("DestroySelf", 0.5f);
	}

	private void DestroySelf()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
