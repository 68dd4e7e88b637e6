/*
 * Binds a static Android Java class in Init and calls its quitGame method on exit.
 */
using UnityEngine;

public class BaiduSDKInstance : SDKInstance {
	public override void Init()
	{
		mJavaClass = new AndroidJavaClass("com.duoku.platform.demo.single.MainActivity");
	}
	public override void ExitGame()
	{
		Debug.Log("Use Baidu Exit.");
		// Stays null until Init runs.
		if(mJavaClass!=null)
		{
			mJavaClass.CallStatic("quitGame");
		}
	}
}
