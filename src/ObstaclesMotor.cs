using UnityEngine;



//use for  fans,prismonstro
// [required] child
public class ObstaclesMotor : MonoBehaviour {

private Transform Self;
public Transform child;

public Vector3 PointA = new Vector3(0,0,2);
public Vector3 PointB = new Vector3(0,0,-2);
public Vector3 pointA;
public Vector3 pointB;
public float Speed =3;
private bool A_B ;

private float dis;
public float MinDis = 0.2f;

private Vector3 TempPos ;
private Quaternion QTemp;
public float RoationSmooth =5;
private bool Enabled = true;
	
	
	/// <summary>
	/// Only pointA and pointB from the last update are drawn, so the line shows after play mode has
	/// started.
	/// </summary>
	void  OnDrawGizmos (){
		if(child)
			Debug.DrawLine(pointA,pointB,Color.yellow);
    }
	
	// Use this for initialization
	 void  Start (){
		Self = transform;

		if(child)
			child.position =Self.position;
	}
	
	// Update is called once per frame
	 void  LateUpdate (){
		


		
		if(Enabled&&child){
			//math point A and Point B
			pointA = Self.position;
			// Only PointB is used, turned by this object's rotation; PointA is ignored and point A
			// is always this object's position.
			pointB = Self.rotation*PointB+Self.position ;
			
			
			//move child from point A to point B
			if(!A_B){
				child.Translate((pointB-child.position).normalized*Speed*Time.deltaTime,Space.World);
				
				dis = (pointB - child.position).sqrMagnitude;
				
				// Squared distances are compared, so MinDis is squared to match. If
				// Speed·deltaTime exceeds twice MinDis, the child can overshoot and never switch.
				if(dis < Mathf.Pow (MinDis, 2))
				A_B= true;
				
			}
			else{
				//move child from point B to point A
				child.Translate((pointA-child.position).normalized*Speed*Time.deltaTime,Space.World);

				dis = (pointA - child.position).sqrMagnitude;
				
				if(dis < Mathf.Pow (MinDis, 2))
				A_B= false;
				
			}

			// Faces the point it is now heading to; a zero vector keeps the previous facing, since
			// LookRotation needs a direction.
			TempPos = (A_B?pointA:pointB)- child.position ;
			if(TempPos!=Vector3.zero)
				QTemp = Quaternion.LookRotation(TempPos.normalized);
			child.rotation = Quaternion.Lerp(child.rotation,QTemp,Time.deltaTime*RoationSmooth);
		}
		if(!Enabled&&child)
			child.position = Self.position;

	}
		
	
	void OnBecameVisible(){
		Enabled=true;
	}
	void OnBecameInvisible(){
		Enabled=false;
	}
}
