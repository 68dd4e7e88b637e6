/*
 * Floats an object on a curve-driven wave; after a trigger contact it spawns BombTemp at its
 * position and deactivates itself, and BackPos restores its rest position.
 */
using UnityEngine;

public class Bombs : MonoBehaviour {
	private Transform Self;
	public AnimationCurve WaterClip ;
	private bool HasHit;
	
	private int l ;

	private Vector3 TempPos ;
	public GameObject BombTemp ;

	

 void  OnEnable (){
	Self = this.transform;
	TempPos = Self.localPosition;
	}

	// Update is called once per frame
	void  Update (){
		 // Adding world x and z to time shifts the phase, so objects at different spots bob out of
		 // step, with amplitude fixed at 0.3 units.
		 float temp = WaterClip.Evaluate(Time.time+(Self.position.z+Self.position.x))*0.3f+TempPos.y;
			Vector3 pos = Self.localPosition;
			pos.y=temp;
			Self.localPosition= pos;
			
			
			if(HasHit&&BombTemp)
			{
					Instantiate(BombTemp,Self.position,Quaternion.identity);
							gameObject.active =false;
					HasHit=false;
				}
	}
	
	//back to orginal Position
	public void  BackPos (){
		HasHit=false;
		Self.localPosition= TempPos;
	}
	
	
	Keyframe[] ks;

	[ContextMenu("GetCurve")]
	public void  GetCurve (){
		//0, 1/4轮周, 2/4轮周,3/4轮周，4/4轮周
		ks =new Keyframe[5];
		for (float count = 0; count < ks.Length; count ++){
   			ref Keyframe k = ref ks[(int)count];//必须用引
			k = new Keyframe(count/4, Mathf.Sin(Mathf.PI*2/4*(count))*0.5f);
			}
		WaterClip = new AnimationCurve(ks);
		WaterClip.preWrapMode=  WrapMode.PingPong;
		WaterClip.postWrapMode =  WrapMode.PingPong;
		// The keys sit at times 0, 0.25, 0.5, 0.75 and 1 with values 0, 0.5, 0, -0.5 and 0.
		// Removing index 2 drops the middle key, and ping-pong wrapping repeats the shape.
		WaterClip.RemoveKey(2);
	}
	
	void  OnTriggerEnter (Collider Player  ){
			HasHit=true;
	}
}
