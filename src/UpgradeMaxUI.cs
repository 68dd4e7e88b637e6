/*
 * Runs the one-key max-level panel for role roleId. Awake gets the max-level boat model and parses
 * the role table to fill the two max-attribute labels. Flush parents the boat under LeftArea's
 * Boat child, puts its renderers on the UI layer and seats the role models for the current level.
 * OnMaxUpgrade pays for the upgrade below max level and messages other panels to refresh.
 */
using UnityEngine;
using System.Collections.Generic;
public class UpgradeMaxUI : MonoBehaviour
{
	public Transform LeftArea;
	private GameObject boat;
	private GameObject MaxLevelBoat;
	public int roleId=0;

	GameObject player1;
	GameObject player2;
    GameObject player3;

	public UILabel maxCoinAttrLabel;
	public UILabel maxPropAttrLabel;

	List<RoleModel> roleModelList;

	void Awake(){

		// Fetched once here. Flush reuses it and attaches it only while boat is still null.
		MaxLevelBoat = LTUIInterface.instance.GetBoatModelByLevel (LTUIInterface.instance.GetRoleMaxLevel ());

		ParserUtil parser = new ParserUtil ();
		roleModelList= parser.parserRoles ();

		ShowUserMaxAttr ();
	}

	void OnEnable(){
		MusicManager.instance.PlayerSound (MusicType.UpgradeMax);
	}

	private void Flush(){

		int currentLevel = LTUIInterface.instance.GetRoleMaxLevel();

		//加载船只
		if(boat==null){
			// The boat goes under LeftArea's Boat child with an identity local transform, and its
			// renderers move to the UI layer so the UI camera draws it.
			boat=MaxLevelBoat;
			boat.transform.parent=LeftArea.FindChild("Boat");
			boat.transform.localPosition=Vector3.zero;
			boat.transform.localRotation=Quaternion.identity;
			boat.transform.localScale=Vector3.one;
			boat.layer=LayerMask.NameToLayer("UI");
			Renderer[] r=boat.GetComponentsInChildren<Renderer>();
			foreach(Renderer rr in r){
				rr.gameObject.layer=LayerMask.NameToLayer("UI");
			}
		}

		AddRoleOnBoat (boat.transform, currentLevel);
	}

	private RoleModel GetRoleMode (int id)
	{
		for (int i=0;i<roleModelList.Count;i++) {
			// Role IDs are 1-based, so roleId 0 finds ID 1; with no match this returns null.
			if (roleModelList [i].ID == id+1) {
				return roleModelList [i];
			}
		}
		return null;
	}

	void ShowUserMaxAttr(){

		RoleModel model = GetRoleMode (roleId);
		// attr5 holds a comma-separated pair: the first part goes to the coin label and the second
		// to the prop label. An empty value clears both labels.
		string attrString = model.attr5;

		if (!attrString.Equals (string.Empty)) {
						string[] attrArray = attrString.Split (new char[]{ ',' });
						maxCoinAttrLabel.text = attrArray [0];
						maxPropAttrLabel.text = attrArray [1];
				} else {
						maxCoinAttrLabel.text = string.Empty;
						maxPropAttrLabel.text = string.Empty;
				}
	}

	//给船增加角色
	private void AddRoleOnBoat(Transform boat,int level)
	{
		// player1 is rebuilt on every call, while player2 and player3 are created only when still
		// null.
		if(player1 != null)
			Destroy(player1);


		player1 = LTUIInterface.instance.GetRoleModelById(roleId);
		player1.GetComponentInChildren<Animation>().Play("idle01");
		player1.GetComponentInChildren<Animation>().wrapMode = WrapMode.Loop;
		AddRoleOnBoatPos (player1, boat.FindChild ("pos1"));
			
		if(Master.showXiaobai){
			// The second role appears above level 1, and the third appears above level 3 when
			// showMonkey is also set.
			if(level>1&&player2==null){
				player2 = LTUIInterface.instance.GetPlayer2Model();
				player2.animation.Play("Idle_01");
				player2.animation.wrapMode = WrapMode.Loop;
				AddRoleOnBoatPos (player2, boat.FindChild ("pos2"));
			}
			
			if (Master.showMonkey&&level>3&&player3==null) {
				player3 = LTUIInterface.instance.GetPlayer3Model();
				player3.animation.Play("Idle_01");
				player3.animation.wrapMode = WrapMode.Loop;
				AddRoleOnBoatPos (player3,boat.FindChild ("pos3"));
			}
		}
	}

	private void AddRoleOnBoatPos(GameObject role,Transform pos){
		role.transform.parent=pos;
		role.transform.localPosition=Vector3.zero;
		role.transform.localRotation=Quaternion.identity;
		role.transform.localScale=Vector3.one;
		
		Renderer[] r=role.GetComponentsInChildren<Renderer>();
		foreach(Renderer rr in r){
			rr.gameObject.layer=LayerMask.NameToLayer("UI");
		}
	}

	public void OnClose(){		
		LTUIManager.instance.HidePanel ("OneKeyFullLevelPanel", false);
	}

	public void OnMaxUpgrade(){

		// Only runs below max level. SendMessage finds methods by name, so these strings must
		// match methods on those panels' components.
		if (LTUIInterface.instance.GetRoleLevel (roleId) < LTUIInterface.instance.GetRoleMaxLevel ()) {
			LTUIInterface.instance.PayMaxLevelUpgradeRold (roleId);
			LTUIManager.instance.GetPanel ("RolesPanel").SendMessage ("UpdateUserCurrencyLabel");
			LTUIManager.instance.GetPanel ("RolesPanel").SendMessage ("UpdateUserCurrentLevel");
			LTUIManager.instance.GetPanel ("UpgradePanel").SendMessage ("Flush");
		}
	}
}
