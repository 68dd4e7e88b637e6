/*
 * Animates a mesh as water by rebuilding every vertex height from the wave settings of a
 * Wave_Curve on the object named Control. Updates run on even frames while Enabled, which
 * visibility toggles, and on those frames the lookup is retried until Control is found. BoatWave
 * samples the displaced vertices inside BodyCol's bounds to report a water height.
 */
using UnityEngine;


public class Wave : MonoBehaviour {

//Curve
//X=time Y = Height
		
	public bool Enabled ;		
	private Transform self ;

	private Mesh mesh ;
	private Vector3[] baseHeight;
	private Vector2[] uv;
	private Vector3[] vertices;
	private Vector3 vertex;

	private Color[] colors;

	
//TimeCounter
private Wave_Curve wave_Curve;
private bool isOpen ;
public float wavetime;
	
 void  Awake (){

       self = this.transform;
		GameObject temp = GameObject.Find("Control");
		if(temp)
			wave_Curve = temp.GetComponent(typeof(Wave_Curve)) as Wave_Curve;
         mesh=((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh;
       // 顶点数组，长度等于顶点数
           baseHeight = mesh.vertices;
		   vertices = new Vector3[baseHeight.Length];
           uv = mesh.uv;

		   if(wave_Curve&&wave_Curve.IfVc)
		   		colors =mesh.colors;



        // isOpen gates normal recalculation; below 600 of system memory the lighting no longer
        // follows the waves.
        if(SystemInfo.systemMemorySize<600)
		 	isOpen =false;
		else
		    isOpen =true;
}


	
	// Update is called once per frame
	 void  Update (){

		//TimeCounter
		if(Enabled&&Time.frameCount%2 ==0){
		 wavetime =Time.time  ;
		if(wave_Curve){
		    for( int i = 0; i <vertices.Length;i++){
              	vertex = baseHeight[i];
               	// The offset is Height times the sum of three terms: Curve1 times Curve2, Curve3,
               	// and Curve_H. uv.y sets the phase along the wave and uv.x plus uv.y sets it
               	// across; vertex alpha scales the result when IfVc is set.
               	vertex.y += wave_Curve.Height*
				 (	
			 wave_Curve.Curve1.Evaluate(wavetime*wave_Curve.speed_H + uv[i].y*wave_Curve.L)*
			 wave_Curve.Curve2.Evaluate(wavetime*wave_Curve.speed_H*0.5f + uv[i].y*wave_Curve.L)+
			 wave_Curve.Curve3.Evaluate(wavetime*wave_Curve.speed_H*0.1f + uv[i].y*wave_Curve.L*0.3f)+
			 wave_Curve.Curve_H.Evaluate((uv[i].x+uv[i].y)*wave_Curve.W+wavetime*wave_Curve.speed_W)
			 ) 
			 			*(!wave_Curve.IfVc?1:colors[i].a);//多个波浪的叠加
				 vertices[i] = vertex;
			}
			
		   mesh.vertices = vertices;
		    if(isOpen)
			mesh.RecalculateNormals();
		}
		else{
	   		GameObject temp = GameObject.Find("Control");
			if(temp)
			wave_Curve = temp.GetComponent(typeof(Wave_Curve)) as Wave_Curve;
			if(wave_Curve&&wave_Curve.IfVc)
				colors =mesh.colors;
		}
		}



	}
	
	public void  BoatWave (){
		if(wave_Curve&&wave_Curve.BodyCol){
			for( int i = 0; i <vertices.Length;i++){
			
				if(wave_Curve.BodyCol.bounds.Contains( self.rotation*vertices[i]+self.position))
				
				wave_Curve.waterH = vertices[i].y+self.position.y;
			}
		}


	}
	
	void OnBecameVisible(){
		Enabled=true;
	}
	void OnBecameInvisible(){
		Enabled=false;
	}
}
