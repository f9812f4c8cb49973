/*
 * Switches between two music sources. Main calls PlayMenu or PlayLevel every frame. Each one stops
 * both sources and starts its own only when that source is not already playing. Either one stops
 * everything when music is disabled.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource Menu;
	public AudioSource Level;
	
	
	private static SoundManager instance;
	public static SoundManager Instance
	{
		get{return instance;}
	}
	
	void Awake ()
	{
		instance = this;
	}
	void Start(){
		if(!Menu)
			Debug.LogError("Menu_Source not setted!");
		if(!Level)
			Debug.LogError("Level_Source not setted!");
		// Stopping both at startup keeps any source that plays on awake silent until Main asks for
		// it.
		AllStop();
	}
	
	public void PlayMenu(){
		if(Preferences.Instance.musicEnabled){
			if(!Menu.isPlaying){
				AllStop();
				Menu.Play();
			}
		}else{
			AllStop();
		}
	}
	
		public void PlayLevel(){
		if(Preferences.Instance.musicEnabled){
			if(!Level.isPlaying){
				AllStop();
				Level.Play();
			}
		}else{
			AllStop();
		}
	}
	
	public void AllStop(){
		Menu.Stop();
		Level.Stop();
	}
}
