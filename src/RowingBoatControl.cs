/*
 * Holds only the ShipControl that Scenes.BuildGame links for RowingControl.
 */
using UnityEngine;

public class RowingBoatControl : MonoBehaviour {
	public ShipControl shipControl;
}
