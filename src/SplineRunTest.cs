/*
 * Moves this object along a spline in a loop by wrapping elapsed time into the spline's duration.
 */
using UnityEngine;

public class SplineRunTest : MonoBehaviour 
{
    
    public SplineController splineCtrl;
    public float splineTime;
    void Start()
    {
         splineCtrl.Setup(true);
    }

    void Update()
    {
        splineTime += Time.deltaTime;
        if (splineTime > splineCtrl.Duration)
        {
            // Subtracting keeps the overshoot: with duration 5, a time of 5.2 becomes 0.2.
            splineTime -= splineCtrl.Duration;
        }
        transform.position = splineCtrl.getPointAtTime(splineTime);
       
    }
  
}
