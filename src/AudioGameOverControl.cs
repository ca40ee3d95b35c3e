/*
 * Applies the saved "musci" preference to m_MusicSources and the saved "sound" preference to the
 * game-over screen's effect sources and to every UIPlaySound found at Start. SetSoundValue changes
 * the sound ones later.
 */
using System;
using UnityEngine;

public class AudioGameOverControl : MonoBehaviour
{
	public AudioSource m_MusicSources;

	public AudioSource[] m_SoundSources;

	private float m_MusicValue;

	private float m_SoundValue;

	public UIPlaySound[] m_UIPS;

	private void Start()
	{
		// Overwrites any array assigned in the inspector with the components found in the scene.
		this.m_UIPS = FindObjectsOfType<UIPlaySound>();
		this.m_MusicValue = PlayerPrefs.GetFloat("musci");
		this.m_SoundValue = PlayerPrefs.GetFloat("sound");
		Debug.Log("找到的音频数量：" + this.m_UIPS.Length);
		for (int i = 0; i < this.m_UIPS.Length; i++)
		{
			this.m_UIPS[i].volume = this.m_SoundValue;
		}
		this.SetAudioValue();
	}

	private void SetAudioValue()
	{
		this.m_MusicSources.volume = this.m_MusicValue;
		for (int i = 0; i < this.m_SoundSources.Length; i++)
		{
			this.m_SoundSources[i].volume = this.m_SoundValue;
		}
	}

	public void SetSoundValue(float soundValue)
	{
		for (int i = 0; i < this.m_SoundSources.Length; i++)
		{
			this.m_SoundSources[i].volume = soundValue;
		}
		if (this.m_UIPS != null && this.m_UIPS.Length > 0)
		{
			for (int j = 0; j < this.m_UIPS.Length; j++)
			{
				this.m_UIPS[j].volume = soundValue;
			}
		}
	}
}
