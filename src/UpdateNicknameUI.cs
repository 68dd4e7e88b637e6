/*
 * Nickname panel: the first OnEditor clears the input, and OnConfirm submits the typed name, or an
 * empty one if editing never began, then hides the panel and asks the rank panel to refresh.
 */
using UnityEngine;

public class UpdateNicknameUI : MonoBehaviour
{
	public UILabel inputText;
	bool isEditor;
	public void OnEditor()
	{
		if (!isEditor)
		{
			isEditor=true;
			inputText.text=string.Empty;
		}
	}
	
	
	public void OnConfirm()
	{
		string nickname = string.Empty;
		if(isEditor)
		{
			nickname = inputText.text;
		}

		Debug.Log(nickname);

		LTUIManager.instance.HidePanel("UpdateNicknamePanel", false);
		AldeniaManager.instance.aldeniaSDK.UpdateNickName(nickname);

		LTUIManager.instance.GetPanel("RankPanel").SendMessage("GetGameRank");
	}
}
