using UnityEngine;

// Holds the model prefabs and hands out new copies of them.
public class LTUITest : MonoBehaviour {
	public static LTUITest instance;
	// One model for each role, by role id.
	public GameObject[] roleModels;
	public GameObject player2Model;
	public GameObject player3Model;
	public GameObject maxRoleModel;
	// One boat for each role level, 1 to 5, each with the seats pos1, pos2 and pos3.
	public GameObject[] boatModels;

	void Awake() {
		instance = this;
	}

	public GameObject[] GetRolesModel() {
		GameObject[] models = new GameObject[roleModels.Length];
		for (int i = 0; i < models.Length; i++) {
			models[i] = GetRoleModelById(i);
		}
		return models;
	}

	public GameObject GetRoleModelById(int id) {
		return Instantiate(roleModels[id]) as GameObject;
	}

	public GameObject GetPlayer2Model() {
		return Instantiate(player2Model) as GameObject;
	}

	public GameObject GetPlayer3Model() {
		return Instantiate(player3Model) as GameObject;
	}

	public GameObject GetMaxRoleModel() {
		return Instantiate(maxRoleModel) as GameObject;
	}

	public GameObject GetBoatModelByLevel(int level) {
		return Instantiate(boatModels[level - 1]) as GameObject;
	}
}
