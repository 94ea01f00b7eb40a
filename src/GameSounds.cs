/*
 * Keeps a static reference to the most recently awakened instance and forwards generic sound
 * requests at a world position to its SoundPlayer, always with 1 as the third argument.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Sounds/Game Sound Manager")]
public class GameSounds : MonoBehaviour
{

	public SoundPlayer player;
  public bool debugSoundTriggers = true;
  private int breakIntensity = 0;
  public static GameSounds instance;
  private int sirens;	
  
	public void Awake ()
	{
		instance = this;
	}

  public void Start ()
  { 
  }
    
  public void PlaySoundGeneric (string sound, Vector3 pos)
	{    
    player.Play(sound, pos, 1f);
	}	
	
	public void Main () {}	
	
}
