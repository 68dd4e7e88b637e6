/*
 * Holds the in-game panels and a static self set in Start; ShowPanel and HidePanel toggle a panel
 * together with all its children.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public GameObject GameRunUI;
	public GameObject PauseUI;
	public GameObject GameOverUI;
	public GameObject ResurrectUI;
	public GameObject UpgradeUI;
	public GameObject UpgradeMaxUI;
	
	public static UIManager self;
	
	void Start()
    {
		self = this;
	}
	
	public void ShowPanel(GameObject obj){
		Debug.Log("ShowPanel:" + obj);
		obj.SetActiveRecursively(true);
	}
	
	public void HidePanel(GameObject obj){
		obj.SetActiveRecursively(false);
	}
	
}
