/*
 * Plays menu music and button clicks through the AudioSources on this object, taking the music
 * volume from GameData and using the stored sound volume only as an on/off switch.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip bgMusicClip;

	public AudioClip btnSoundClip;

	private AudioSource[] audioSource;

	private AudioSource oneShotSource;

	private AudioSource bgSource;

	void Start () {
		audioSource = transform.GetComponents<AudioSource>();
		
		// With two or more sources the first plays music and the second one-shots; with a single
		// source no music plays and SetBGMusic changes nothing.
		if(audioSource.Length > 1)
		{
			bgSource = audioSource[0];
			oneShotSource = audioSource[1];
			
			if(bgSource)
			{
				bgSource.clip = bgMusicClip;
				bgSource.volume = GameData.MusicVolume;
				bgSource.Play();
			}
		}else{
			oneShotSource = audioSource[0];
		}
	}

	public void SetBGMusic(float volume)
	{
		if(bgSource != null)
		{
			GameData.MusicVolume = volume;
			bgSource.volume = volume;
		}
	}

	public void SetBtnSound(float volume)
	{
		GameData.AudioVolume = volume;
	}

	public void BtnSoundPlay(float volume = 0.2f)
	{
		if(GameData.AudioVolume != 0f)
		{
			oneShotSource.PlayOneShot(btnSoundClip, volume);
		}
	}
}
