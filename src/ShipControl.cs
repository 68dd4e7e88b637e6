using UnityEngine;

// The run's boat and crew, built for the selected role's level as the start scene builds them.
public class ShipControl : MonoBehaviour {
	public StartSceneCtrl boatBuilder;

	// upgraded: true at every call, which comes after the role's level has changed.
	public void CreateBoatAndRole(bool upgraded) {
		boatBuilder.UpdateBoatAndRoles(LTUIInterface.instance.GetSelectedRoleId());
	}
}
