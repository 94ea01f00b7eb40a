/*
 * Sets the AudioSource volume every frame from the global music mute flag, the starting volume and
 * a fade scale; FadeOut lowers that scale from one to zero over about eight seconds of real time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMusic : MonoBehaviour
{

	private float initialVolume = 0;
	private float scale = 1;

	public void Start ()
	{
		initialVolume = audio.volume;
		Messenger.use.Listen("gameplay", this);
	}

	public void Update ()
	{
		audio.volume = Global.use.muteMusic ? 0 : initialVolume;
		audio.volume = audio.volume * scale;
	}
	
	public IEnumerator FadeOut ()
	{
		for (float t = 0; t < 1; t += Global.realDeltaTime / 8f)
		{
			scale = 1 - t;
			yield return null;
		}
	}
	
	public void Main () {}

}
