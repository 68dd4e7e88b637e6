/*
 * Bobs the object's local height along WaterClip and can rock it through the rotations in Q, but
 * only while Enabled holds; after the motion step, Root or Root2 recompute Enabled.
 */
using UnityEngine;

public class BoatWave : MonoBehaviour {

	private  Transform Self;
	public bool Enabled;
	public AnimationCurve WaterClip ;

	public float pingpongSpeed =0.1f;
	public float pingpongheight =0.1f;
	public float heigth;
	private float tempPos;

	public bool ifRotPingpong;
	private int RotID;
	public Quaternion[] Q = new Quaternion[4];

	private int i ;
	private Quaternion q ;
	public float RotSmooth = 5;

	public Transform Root;
	public Transform Root2;
	
	// Use this for initialization
	void  Start (){
		 Self = transform;
		tempPos = Self.localPosition.y;
	}
	
	// Update is called once per frame
	void  Update (){


		
		if(Enabled){
			float temp = WaterClip.Evaluate(Time.time*pingpongSpeed)*pingpongheight+heigth+tempPos;
			Vector3 pos = Self.localPosition;
			pos.y=temp;
			Self.localPosition= pos;
			
			if(ifRotPingpong&&Q.Length>0){
					// A new target is picked every 0.2 seconds, cycling through Q. For example, a
					// Time.time of 1.0 gives 5, which with four entries selects Q[1].
					i =(int)(Time.time/0.2f);
					i %=Q.Length;
					q =Q[i];

					Self.localRotation = Quaternion.Lerp(Self.localRotation,q,Time.deltaTime*RotSmooth);
			}
		}

		if(Root)
			Enabled =(Root.localPosition.y==0?true:false);

		// This runs after Root's check, so when both are set Root2's tilt test decides: enabled
		// only for x angles above 10 and below 90.
		if(Root2)
			Enabled =(Root2.rotation.eulerAngles.x<=10||Root2.rotation.eulerAngles.x>=90?false:true );


		
	}
}
