/*
 * Plays the coin clip at a given world position through a temporary one-shot audio object.
 */
using UnityEngine;




public class SampleAudios : MonoBehaviour {
public AudioClip Audio_Coin;
public AudioClip Audio_Enemy;



	public virtual void  PlayAudios ( Vector3 Pos  ){
		PlayAudioClip(Audio_Coin, Pos, 1);
	}
	
	 public AudioSource PlayAudioClip (AudioClip clip ,Vector3 position  ,float volume  ){
   // Create a GO and place it at the world position
   GameObject go = new GameObject("One shot audio");
   go.transform.position = position;
   AudioSource source = (AudioSource) go.AddComponent(typeof(AudioSource));
   source.clip = clip;
   source.volume = volume;
   source.maxDistance = 20;
   source.rolloffMode = AudioRolloffMode.Linear;
   source.Play ();
   // The object lives as long as the clip, audible up to 20 units with linear falloff.
   Destroy (go, clip.length);
   return source;
}
}
