/*
 * Handles in-game sound over three AudioSources on this object: index 0 plays the level's music, 1
 * skill sounds and 2 the fly clip. SetSoundStatus pauses or resumes the music and skill sources,
 * saving their positions. A GameData.AudioVolume of zero mutes every effect.
 */
using UnityEngine;

public class GameAudioManager : MonoBehaviour {
	
	public AudioClip[] bgMusicClips;

	public AudioClip btnSoundClip;

	public AudioClip[] skillClips;

	private AudioSource[] audioSource;

	private float bgMusicPlayTime;

	private float skillAudioPlayTime;

	void Start () {
		audioSource = transform.GetComponents<AudioSource>();

		if(audioSource[0]){
			// One music clip per block of ten levels, chosen by (level - 1) / 10: levels 1 to 10
			// use clip 0 and level 23 uses clip 2.
			audioSource[0].clip = bgMusicClips[(Global.currentLevelNum - 1) / 10];
			audioSource[0].volume = GameData.MusicVolume;
			audioSource[0].Play();
		}
	}

	public void SetSoundStatus(bool ispause)
	{
		if(ispause)
		{
			BGMusicPause();
			SkillAudioPause();
		}else{
			BGMusicPlay();
			SkillAudioPlay();
		}
	}

	private void BGMusicPause()
	{
		if(audioSource[0].isPlaying)
		{
			// BGMusicPlay seeks back to this saved time; if music was not playing at pause, the
			// previous value, zero at first, is used.
			bgMusicPlayTime = audioSource[0].time;
			audioSource[0].Pause();
		}
	}

	private void BGMusicPlay()
	{
		if(!audioSource[0].isPlaying)
		{
			audioSource[0].time = bgMusicPlayTime;
			audioSource[0].Play();
		}
	}

	private void SkillAudioPause()
	{
		if(audioSource[1].isPlaying)
		{
			skillAudioPlayTime = audioSource[1].time;
			audioSource[1].Pause();
		}
	}

	private void SkillAudioPlay()
	{
		// Only a sound that the pause stopped is resumed, once; one that had finished stays off.
		if(!audioSource[1].isPlaying && skillAudioPlayTime > 0)
		{
			audioSource[1].time = skillAudioPlayTime;
			audioSource[1].Play();
			skillAudioPlayTime = 0;
		}
	}

	public void SetBGMusic(float volume)
	{
		GameData.MusicVolume = volume;
		audioSource[0].volume = volume;
	}

	public void SetAudioSound(float volume)
	{
		GameData.AudioVolume = volume;
	}

	public void BtnSoundPlay()
	{
		if(GameData.AudioVolume != 0f)
		{
			NGUITools.PlaySound(btnSoundClip, .2f);
		}
	}

	public void PlaySkillSound(int index, bool isloop = false, float volume = .5f)
	{
		if(index != -1 && GameData.AudioVolume != 0f)
		{
			audioSource[1].clip = skillClips[index];
			audioSource[1].volume = volume;
			audioSource[1].Play();
		}else{
			// Index -1 or a muted setting clears the clip; loop is set on both paths.
			audioSource[1].clip = null;
		}

		audioSource[1].loop = isloop;
	}

	public void PlayOneShot(int index, float volume = .2f)
	{
		if(index != -1 && GameData.AudioVolume != 0f)
		{
			audioSource[1].PlayOneShot(skillClips[index], volume);
		}
	}

	public void PlayFlyClip(int index, float volume = .2f)
	{
		if(index != -1 && GameData.AudioVolume != 0f)
		{
			audioSource[2].clip = skillClips[index];
			audioSource[2].volume = volume;

			// Unlike PlaySkillSound, which always restarts its source, this starts the source only
			// when it is idle.
			if(!audioSource[2].isPlaying)
				audioSource[2].Play();
		}else{
			audioSource[2].clip = null;
		}
	}
}
