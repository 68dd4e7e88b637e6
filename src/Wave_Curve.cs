/*
 * Holds the wave settings that Wave reads, plus BodyCol for sampling and waterH, which
 * Wave.BoatWave writes.
 */
using UnityEngine;


public class Wave_Curve : MonoBehaviour {

		public float speed_H = 1.5f;
		public float L = 1;

	public AnimationCurve Curve1 ;
	public AnimationCurve Curve2 ;
	public AnimationCurve Curve3 ;
	public AnimationCurve Curve_H ;

   public float speed_W = 0.2f;
   public float W = 2;
   public float Height=1;
public bool IfVc;

public Collider BodyCol;
public float waterH;

}
