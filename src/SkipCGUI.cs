/*
 * Calls OverCG on RowingControl's cgAnimation whenever SkipCG is called.
 */
using UnityEngine;

public class SkipCGUI : MonoBehaviour {
	
	public SkipCGUI ()
	{
	}
	public void SkipCG () {
		RowingControl.instance.cgAnimation.OverCG ();
	}

}
