using UnityEngine;

[System.Serializable]
[AddComponentMenu("Sounds/Sound Player")]
public class SoundPlayer : MonoBehaviour
{
	public AudioClip[] sounds;
	
	// Plays the clip of that name at the position, unless sound is muted.
	public void Play (string sound, Vector3 position, float volume)
	{
		if (Global.use.muteSound) return;
		foreach (AudioClip clip in sounds)
			if (clip.name == sound) AudioSource.PlayClipAtPoint(clip, position, volume);
	}
}
