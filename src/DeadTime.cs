/*
 * Destroys its game object deadTime seconds after Awake runs.
 */
using UnityEngine;
public class DeadTime : MonoBehaviour {



public float deadTime;

 void  Awake (){
    Destroy (gameObject, deadTime);

    }
}
