using UnityEngine;

// The start: does the host's part of a Unity player for the menu scene. It builds the scene's objects,
// lets the engine stand-in run them for a fixed number of frames, clicks what a player would click, prints
// what the game logged and shows, and exits.
public static class Program
{
	public static void Main()
	{
		Scenes.BuildMenu();
		Run(10);
		GameObject boat = GameObject.Find("BoatPlace").transform.GetChild(0).gameObject;
		Debug.Log("Start scene: " + boat.name + " for role " + LTUIInterface.instance.GetSelectedRoleId()
			+ " at level " + LTUIInterface.instance.GetRoleLevel(LTUIInterface.instance.GetSelectedRoleId()));
		for (int i = 0; i < boat.transform.childCount; i++)
			if (boat.transform.GetChild(i).childCount > 0)
				Debug.Log("  " + boat.transform.GetChild(i).name + ": " + boat.transform.GetChild(i).GetChild(0).name);
		Debug.Log("Daily reward shown: " + LTUIManager.instance.GetPanel("SevenDayReward").activeSelf);

		GameObject.Find("Start").SendMessage("ZoomIn");
		Run(60);
		RolesUI roles = LTUIManager.instance.GetPanel("RolesPanel").GetComponent<RolesUI>();
		Debug.Log("Roles panel shown: " + roles.gameObject.activeSelf + ", top: " + (LTUIManager.instance.GetTopPanel() == roles.gameObject));
		Debug.Log("Role: " + roles.nameLabel.text + " " + roles.curLevelLabel.text + ", skill " + roles.skillLabel.text
			+ ", coins " + roles.totalCoinLabel.text + ", diamonds " + roles.totalDiamondLabel.text);
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) EngineHost.Step(1f / 30);
	}
}
