/*
 * Drives a character's idle animations and face. PlayID 1 loops idle_01 and picks a random eye and
 * mouth, and it switches to idle_02 when a frame lands in the first 0.01 s of an 8-second window.
 * idle_02 sets a fixed face and returns to PlayID 1 when its clip finishes. PlayID 0 plays
 * nothing.
 */
using UnityEngine;

public class UIAnim : MonoBehaviour {

	//动画
	public AnimationClip idle_01;
	public animValue idle_01_value;
	
	public AnimationClip idle_02;
	public animValue idle_02_value;
	#region 动画控制脚本
	//控制动画使用
	public int PlayID = 0;
	
	Animation Self;
	HumanFace humanFace;
	public int Idle2EyeID=6;
	public int Idle2MouthID=4;
	void Start () {
		Self = animation;
		humanFace=gameObject.GetComponent<HumanFace>();
		
		Self[idle_01.name].speed =idle_01_value.speed;
		Self[idle_01.name].wrapMode = idle_01_value.wrapMode;
		Self[idle_02.name].speed =idle_02_value.speed;
		Self[idle_02.name].wrapMode = idle_02_value.wrapMode;
	}
	
	// Update is called once per frame
	void Update () {
		//播放待机动画——空闲
		if(PlayID==1)
		{
			Self.CrossFade(idle_01.name,0.3f);
			if(Time.time%8f<=0.01f)
				PlayID=2;
			if(Time.time%3f<=0.01f)
			{
				humanFace.EyeID=Random.Range(0,humanFace.Eye.Length);
				humanFace.MouthID=Random.Range(0,humanFace.Mouth.Length);
			}
			// Eye 6 and mouth 4 are swapped for 1, which keeps the default Idle2 face out of the
			// random idle picks.
			if(humanFace.EyeID==6) 
			{
				humanFace.EyeID=1;
			}
			if(humanFace.MouthID==4) 
			{
				humanFace.MouthID=1;
			}
			
			
			
	
		}
		//播放待机动画——左顾右盼
		if(PlayID==2)
		{
			Self.CrossFade(idle_02.name,0.3f);
			humanFace.EyeID=Idle2EyeID;
			humanFace.MouthID=Idle2MouthID;
		}
		if(Self[idle_02.name].normalizedTime>=1) 
		{
			PlayID=1;
		}
	}
	#endregion
}
