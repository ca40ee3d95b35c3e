/*
 * Settings screen for music and sound volume. Start restores both sliders from the PlayerPrefs
 * keys "musci" and "sound", applies music volume to the background source and sound volume to
 * every UIPlaySound it gathers. The change handlers save the slider value and apply it again.
 */
using UnityEngine;
using System.Collections.Generic;


public class SetingControl : MonoBehaviour
{
    public UISlider m_Music;
    public UISlider m_Sound;
    public GameObject m_MusicButton;
    public GameObject m_SoundButton;

    public AudioSource m_BackgroundMusic;
    public UIPlaySound[] m_NoFind;
    public UIPlaySound[] m_NoFind2;
    private List<UIPlaySound> m_UIPSList = new List<UIPlaySound>();

    public float temps4Start;
    void Start()
    {
        float musicSlider = m_Music.value;
        Debug.Log(musicSlider+"**SetingControl Start*"+temps4Start+"**"+m_BackgroundMusic.volume);
        // FindObjectsOfType returns only active objects, so inactive ones come through m_NoFind,
        // which is added to the list, or m_NoFind2, which is set directly each time.
        UIPlaySound[] scenePlaySounds = GameObject.FindObjectsOfType<UIPlaySound>();
        
        for (int i = 0; i < m_NoFind.Length; i++)
        {
            m_UIPSList.Add(m_NoFind[i]);
        }
        m_Music.value = PlayerPrefs.GetFloat("musci");
        m_Sound.value = PlayerPrefs.GetFloat("sound");
        m_BackgroundMusic.volume = m_Music.value;
        for (int i = 0; i < scenePlaySounds.Length; i++)
        {
            m_UIPSList.Add(scenePlaySounds[i]);
        }
        // The list is built once here, so UIPlaySound components created after Start are not
        // updated by OnSoundChangeEvent.
        for (int i = 0; i < m_UIPSList.Count; i++)
        {
           m_UIPSList[i].volume= m_Sound.value;
        }
        for (int i = 0; i < m_NoFind2.Length; i++)
        {
            m_NoFind2[i].volume = m_Sound.value;
        }
    }
    public void PlayMusic()
    {
        // Does nothing when muted (volume 0) or already playing.
        if (m_BackgroundMusic.volume > 0 && !m_BackgroundMusic.isPlaying)
        {
            m_BackgroundMusic.Play();
        }
    }
    public void OnMusicChangeEvent()
    {
        m_BackgroundMusic.volume = m_Music.value;
        PlayerPrefs.SetFloat("musci", m_Music.value);
        // 0.6 seconds later the saved value is read back and applied to the source again.
        Invoke("PlayMusciWait",0.6f);
        Debug.Log("------------OnMusicChangeEvent");
    } 
    private void PlayMusciWait()
    {
        float musicSlider = m_Music.value;
        float savedMusic = PlayerPrefs.GetFloat("musci");
        m_BackgroundMusic.volume = savedMusic;
        Debug.Log(musicSlider + "**PlayMusciWait*" + savedMusic + "**" + m_BackgroundMusic.volume);
    }
    public void OnSoundChangeEvent()
    {
        PlayerPrefs.SetFloat("sound",m_Sound.value);
        for (int i = 0; i < m_UIPSList.Count; i++)
        {
            m_UIPSList[i].volume = m_Sound.value;
        }
        for (int i = 0; i < m_NoFind2.Length; i++)
        {
            m_NoFind2[i].volume = m_Sound.value;
        }
    }
}
