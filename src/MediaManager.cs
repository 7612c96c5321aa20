/*
 * Plays sounds loaded from Resources through the component's audio source, one clip at a time:
 * each play call stops the current sound, swaps the clip and sets looping before starting.
 */
using UnityEngine;

public class MediaManager : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
    }

    void playLocalVideo(string name)
    {
    }

    void playWebVideo(string url)
    {
    }

    public void playSound(string name)
    {
        audio.Stop();
        
        AudioClip clip = (AudioClip)Resources.Load(name);
        audio.clip = clip;
        audio.loop = false;
        audio.Play();
    }

    public void playLoopSound(string name)
    {
        audio.Stop();
        
        AudioClip clip = (AudioClip)Resources.Load(name);
        audio.clip = clip;
        audio.loop = true;
        audio.Play();        
    }

    public void stopSound()
    {
        audio.Stop();
    }
}
