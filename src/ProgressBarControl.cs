/*
 * Loads scene 2 asynchronously and mirrors its progress on the attached UISlider each frame,
 * offset by 0.1, plus a 0–100 integer copy in progress.
 */
using UnityEngine;
using System.Collections;

public class ProgressBarControl : MonoBehaviour {
    private UISlider m_Progress;

    public AsyncOperation async;

    public int progress;
    
	void Start () {
        m_Progress = GetComponent<UISlider>();
        StartCoroutine(LoadLevel());

    }
    
    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(2);
        yield return async;
    }
    void Update()
    {
        m_Progress.value = async.progress+0.1f;
        progress = (int)(async.progress * 100f);
       
    }
}
