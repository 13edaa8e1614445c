using UnityEngine;
using System.Collections.Generic; //Needed for the list

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance{ get; private set; } //the is the singleton

	public List<AudioClip> audioSounds= new List<AudioClip>(); //List of sounds which can be played
	public double minTime=0.5; //Minimum time between plays of a sound
	
	void Awake(){
		// The last instance to wake replaces any earlier one.
		Instance = this; //sets the singleton
	}
	
	public void playSound(int sourceSound,float volume){ //Plays a sound from an index and a volume
		bool flag = false; //Match flag to determine if the sound can be played
		// Indices at or past the list count are silently ignored. A negative index still throws.
		if (sourceSound < audioSounds.Count) { 
			flag=true;
		}
		if(flag){ 
			// Needs an AudioSource on this object.
			audio.PlayOneShot(audioSounds[sourceSound],volume); //The call to play the sound
		}
	}

}
