using UnityEngine;


public enum texDirs {X,Y,XY};// not support Z ,because of "2d"
public class TextureMotor : MonoBehaviour {

private Material mat;
public texDirs TexDir;
private Vector2 offset;
public float Speed =2;

	// Use this for initialization
	void  Start (){
		// Using material makes a per-object copy, so scrolling does not affect other objects
		// sharing it.
		mat = this.transform.renderer.material;
		
	}
	
	// Update is called once per frame
	void  Update (){
		if(TexDir==texDirs.X){
			offset.x +=Time.deltaTime*Speed;
			// Wrapping by 1 keeps the offset small; a tiled texture looks the same after a shift
			// of 1.
			if(offset.x>1)
			offset.x-=1f;
		}
		if(TexDir==texDirs.Y){
			offset.y +=Time.deltaTime*Speed;
			if(offset.y>1)
			offset.y-=1f;
		}
		if(TexDir==texDirs.XY){
			// The diagonal direction is not wrapped, so its offset keeps growing.
			offset.x +=Time.deltaTime*Speed;
			offset.y +=Time.deltaTime*Speed;
		}
		
		mat.mainTextureOffset=offset;
	}
	
	/// <summary>
	/// Scrolling runs only while some camera sees the renderer.
	/// </summary>
	void OnBecameVisible(){
		this.enabled=true;
	}
	void OnBecameInvisible(){
		this.enabled=false;
	}
}
