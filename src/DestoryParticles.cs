using UnityEngine;




// after DestroyTime has passed, destroy the object.
[AddComponentMenu("UrbanReignSystem/SpecialEffect/DestoryParticles")]
public class DestoryParticles : MonoBehaviour {

private GameObject Self;

private float T;
public float DestroyTime = 1;
	// Use this for initialization
	void  Start (){
			Self = this.gameObject;
	}
	
	// Update is called once per frame
	void  Update (){
		// T counts only frames where this component updates, so a disabled component pauses the
		// timer.
		T+=Time.deltaTime;
		// Both branches do the same thing.
		if( Self.particleEmitter){
			if(T>=DestroyTime)
					Destroy (Self);
		}
		else{
			if(T>=DestroyTime)
				Destroy(Self);
		}
	}
	
	/// <summary>
	/// Disabling the object also removes it, without waiting for DestroyTime.
	/// </summary>
	void  OnDisable (){
			Destroy (Self);
	}
	
}
