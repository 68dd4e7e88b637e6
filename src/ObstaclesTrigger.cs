/*
 * Switches an Animation between a looping idle clip and a clamped act clip. A trigger contact sets
 * playID to 1, and LateUpdate cross-fades to the matching clip every frame. OnEnable returns to
 * idle, rewinds the act clip and restores the start position.
 */
using UnityEngine;


	///A Obstacles,when people hit it, play "Act" Animation(etc. turning head); 
	public class ObstaclesTrigger : MonoBehaviour {
		public Animation Self;

	private Vector3 oldPlace ;

	public AnimationClip anim_Idle;
	public AnimationClip anim_Act;
	private int playID = 0;
	
	public AudioClip Audios;
	
		 public ObstaclesTrigger (){
		}
		
	public  void  Awake (){
		Self[anim_Act.name].speed = 1;
		// ClampForever holds the act clip's last frame instead of looping, so the reaction stays
		// in its end pose until OnEnable rewinds it.
		Self[anim_Act.name].wrapMode =  WrapMode.ClampForever;
		
		Self[anim_Idle.name].speed = 1;
		Self[anim_Idle.name].wrapMode =  WrapMode.Loop;

		oldPlace = Self.transform.localPosition;
	}
		
	public  void  LateUpdate (){
		PlayAnimClip ();
	}
		
	public  void  OnTriggerEnter ( Collider other  ){
  
			playID =1;
			if(Audios)
				audio.PlayOneShot(Audios);
	}






	//Play two Animation clips;
	public  virtual void  PlayAnimClip (){
		if(playID==1)
			Self.CrossFade(anim_Act.name,0.1f);
		if(playID==0)
			Self.CrossFade(anim_Idle.name,0.3f);
		

}
	// resART THE INIT PARAMETER

 void  OnEnable (){
	playID = 0;
	Self.Stop(anim_Act.name);
	Self[anim_Act.name].normalizedTime = 0;

	Self.transform.localPosition=oldPlace;
		}
	
	 public AudioSource PlayAudioClip ( AudioClip clip ,Vector3 position  ,float volume  ){
  			 // Create a GO and place it at the world position
   		 GameObject go = new GameObject("One shot audio");
  		 go.transform.position = position;
   		 AudioSource source = (AudioSource) go.AddComponent(typeof(AudioSource));
   		 source.clip = clip;
   		 source.volume = volume;
   		 source.maxDistance = 20;
   		 source.rolloffMode = AudioRolloffMode.Linear;
  		 source.Play ();
  		 // The temporary object is destroyed once the clip's length has elapsed.
  		 Destroy (go, clip.length);
  		 return source;
	}	
	}
