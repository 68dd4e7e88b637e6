using System.Collections.Generic;
using UnityEngine;

// The selected role's bonuses in the run, read from the roles data that the role panel shows.
public class RoleManager : MonoBehaviour {
	public static RoleManager instance;
	private List<RoleModel> roleModelList;

	void Awake() {
		instance = this;
		roleModelList = new ParserUtil().parserRoles();
	}

	public int curRoleId {
		get { return LTUIInterface.instance.GetSelectedRoleId(); }
	}

	public float PlayerSingleRoundCoinAdd() {
		return GetBonus(0);
	}

	public float PlayerScoreAdd() {
		return GetBonus(1);
	}

	// The percentage in the coin (0) or score (1) part of the role's attribute at its level, e.g.
	// "金币+10%,成绩+5%" gives 0.1 for coins.
	private float GetBonus(int part) {
		RoleModel model = roleModelList.Find(r => r.ID == curRoleId + 1);
		string[] attrs = { model.attr1, model.attr2, model.attr3, model.attr4, model.attr5 };
		string text = attrs[LTUIInterface.instance.GetRoleLevel(curRoleId) - 1].Split(',')[part];
		string digits = string.Empty;
		foreach (char c in text) {
			if (char.IsDigit(c)) {
				digits += c;
			}
		}
		return digits.Length == 0 ? 0 : int.Parse(digits) / 100f;
	}
}
