using UnityEngine;

/// <summary>
/// Holds the game's sounds, on the object HUDCamera. AudioCheckSound plays one of them while sounds
/// are on.
/// </summary>
public class MusicSoundState : MonoBehaviour {

	public AudioSource[] sounds;

	public void AudioCheckSound(int index)
	{
		if (StaticVariables.soundsEnabled)
			sounds[index].Play();
	}
}
