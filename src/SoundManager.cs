/*
 * Static helpers over AudioSource. PauseAllSound and PlayAllSound are the pair GameSceneManager
 * calls around a pause.
 */
using UnityEngine;

public class SoundManager 
	: MonoBehaviour 
{
   
    public static void PauseAllSound()
    {
		AudioSource[] audios = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach(AudioSource soundObject in audios)
        {
            soundObject.Pause();
        }
    }
    
    public static void PlayAllSound()
    {
		AudioSource[] audios = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach(AudioSource soundObject in audios)
        {
            // Only clips longer than five seconds are played again, so a 30-second track returns
            // after a pause while a 2-second effect stays silent.
            if(soundObject.clip != null && soundObject.clip.length > 5f)
                soundObject.Play();
        }
    }
	public static void PlaySound(AudioSource audio)
	{
		audio.Play();
	}
	
	public static void VolumeChange(AudioSource audio, float vol)
	{
		audio.volume = vol;
	}
	
	public static void VolumeMute(AudioSource audio, bool yn)
	{
		audio.mute = yn;	
	}
}
