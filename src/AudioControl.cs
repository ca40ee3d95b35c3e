/*
 * Sets music and effect volumes from the saved "musci" and "sound" preferences, and plays named
 * sounds for other scripts. Start applies the music value to m_MusicSources. It applies the sound
 * value to every UIPlaySound in the scene and to every entry of m_SoundSources. SetMusicValue and
 * SetSoundValue later apply new values to those same targets. ALatsOfMonster stops the music for a
 * cue and restarts it four seconds later.
 */
using System;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
	private float m_MusicValue;

	private float m_SoundValue;

	public AudioSource beat_b;

	public AudioSource beat_f;

	public AudioSource beat_r;

	public AudioSource beat_y;

	public AudioSource audioGlod;

	public AudioSource girlO;

	public AudioSource monsterRun;

	public AudioSource countDown;

	public AudioSource yanhua;

	public AudioSource ddwen;

	public AudioSource maxSkill;

	public AudioSource m_MusicSources;

	public AudioSource[] m_SoundSources;

	private UIPlaySound[] m_UIPS;

	/// <summary>
	/// Maps an enemy tag to its hit sound. Any other string, "Untagged" included, plays nothing.
	/// </summary>
	public void PlaySound(string name)
	{
		if (name == "enemyS")
		{
			this.beat_b.Play();
		}
		else if (name == "enemyM")
		{
			this.beat_y.Play();
		}
		else if (name == "enemyL")
		{
			this.beat_r.Play();
		}
		else if (name == "enemyF")
		{
			this.beat_f.Play();
		}
	}

	public void PlaySoundGirl()
	{
		this.girlO.Play();
	}

	public void PlaySoundMonsterRun()
	{
		this.monsterRun.Play();
	}

	private void Start()
	{
		// The scene is searched only once, here, so UIPlaySound components created after Start
		// never get updates from SetSoundValue.
		this.m_UIPS = FindObjectsOfType<UIPlaySound>();
		// GetFloat returns 0 for a missing key, so both channels start muted until a value has
		// been saved.
		this.m_MusicValue = PlayerPrefs.GetFloat("musci");
		this.m_SoundValue = PlayerPrefs.GetFloat("sound");
		this.m_MusicSources.volume = this.m_MusicValue;
		if (!this.m_MusicSources.isPlaying)
		{
			this.m_MusicSources.Play();
		}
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

	public void SetMusicValue(float musicValue)
	{
		this.m_MusicSources.volume = musicValue;
		Debug.Log(this.m_MusicSources.volume + "==" + musicValue);
	}

	public void SetSoundValue(float soundValue)
	{
		for (int i = 0; i < this.m_SoundSources.Length; i++)
		{
			this.m_SoundSources[i].volume = soundValue;
		}
		for (int j = 0; j < this.m_UIPS.Length; j++)
		{
			this.m_UIPS[j].volume = soundValue;
		}
	}

	public void SetAudioValue(AudioSource audioSource, float value)
	{
	}

	public void SetAudioValue(AudioSource[] audioSource, float value)
	{
	}

	public void PlayCountDown()
	{
		this.countDown.Play();
	}

	public void PlayYanhua()
	{
		this.yanhua.Play();
	}

	public void ALatsOfMonster()
	{
		this.m_MusicSources.Stop();
		this.ddwen.Play();
		// Invoke finds the method by its name string, so renaming huifu stops the music from
		// coming back.
		Invoke("huifu", 4f);
	}

	private void huifu()
	{
		this.m_MusicSources.Play();
	}

	public void PlayMaxSkillSound()
	{
		this.maxSkill.Play();
	}
}
