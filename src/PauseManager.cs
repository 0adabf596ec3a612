/*
 * Escape toggles the canvas and the pause together. Pause flips Time.timeScale between 0 and 1 and
 * blends the audio mixer to the matching snapshot over 0.01 s. Quit hands off to DataManager.
 */
using UnityEngine;
using UnityEngine.Audio;
public class PauseManager : MonoBehaviour {
    public AudioMixerSnapshot paused;      
    public AudioMixerSnapshot unpaused;   
    private Canvas canvas;
	// Use this for initialization
	void Start () {
        canvas = GetComponent<Canvas>();
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            canvas.enabled = !canvas.enabled;
            Pause();
        }
	}
    public void Pause()
    {
        // Any nonzero scale, even 0.5, becomes 0.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        Lowpass();
    }
    private void Lowpass()
    {
        if (Time.timeScale == 0f)
        {
            paused.TransitionTo(.01f);
        }
        else
        {
            unpaused.TransitionTo(.01f);
        }
    }
    public void Quit()
    {
        DataManager.Instance.OnApplicationQuit();
    }
}
