using UnityEngine;


public class UIWaterWave : MonoBehaviour {

public AnimationCurve WaterClip ;
public float swing = 0.5f;

private Transform Self;


	
	// Use this for initialization
	void  Start (){
		Self = this.transform;
		
	}

	// Update is called once per frame
	void  Update (){
		 // Time wraps every 2 seconds, so the motion repeats with that period whatever the curve's
		 // wrap mode.
		 float temp = WaterClip.Evaluate(Time.time%2)*swing;
			Vector3 pos = Self.localPosition;
			pos.y=temp;
			Self.localPosition= pos;
	}
}
