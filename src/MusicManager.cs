/*
 * Stops each AudioSource found on active objects that is playing, and leaves idle ones alone.
 */
using UnityEngine;

public class MusicManager : ManagerTemplate<MusicManager>
{
    public void ClearMusic()
    {
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            if (source.isPlaying)
            {
                source.Stop();
            }
        }
    }
}
