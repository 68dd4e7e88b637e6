using UnityEngine;

// The platform SDK the game reports to. This base is the default for a platform with no SDK of its
// own: it only logs what it is told, and quits the application on ExitGame.
public class SDKInstance {
	protected AndroidJavaClass mJavaClass;

	public virtual void Init()
	{
		Debug.Log("SDK Init.");
	}
	public virtual void ExitGame()
	{
		Debug.Log("SDK Exit.");
		Application.Quit();
	}
	public virtual void ShowRank()
	{
		Debug.Log("SDK ShowRank.");
	}
	public virtual void SubmitScore(int score)
	{
		Debug.Log("SDK SubmitScore: " + score);
	}
	public virtual void buy(string item, int num, string currency, int price)
	{
		Debug.Log("SDK buy: " + item + " x" + num + " for " + price + " " + currency);
	}
	public virtual void pay(int cash, int num, string item, int source)
	{
		Debug.Log("SDK pay: " + item + " x" + num + " for " + cash + " (source " + source + ")");
	}
}
