/*
 * Bobs the object's local height on WaterClip around the height captured when it was enabled;
 * GetCurve builds a sine-like ping-pong curve from the inspector context menu.
 */
using UnityEngine;

public class WaterWave : MonoBehaviour {

public AnimationCurve WaterClip ;
public float swing = 0.5f;

private Transform Self;
private Vector3 TempPos ;

	
	// Use this for initialization
	void  Start (){
		Self = transform;
		
	}
	
 void  OnEnable (){
	Self = this.transform;
	// OnEnable runs before Start, so Self is set here before the rest height is read.
	TempPos = Self.localPosition;
	}

	// Update is called once per frame
	void  Update (){
		 // Nothing scales the curve, so its values are the offset in units; world x plus z shifts
		 // the phase per position.
		 float temp = WaterClip.Evaluate(Time.time+(Self.position.z+Self.position.x))+TempPos.y;
			Vector3 pos = Self.localPosition;
			pos.y=temp;
			Self.localPosition= pos;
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
		WaterClip.RemoveKey(2);
	}
}
