/*
 * Initialises the Android Java API on the first rank or score call, passing the current Unity
 * activity, and forwards those calls only when running on Android.
 */
using UnityEngine;

public class WandoujiaSDKInstance : SDKInstance {
			private bool isInit;
	public void initSDK()
	{
		// Set even off Android, so initialisation is attempted only once.
		isInit = true;
		mJavaClass = null;
		if (Application.platform == RuntimePlatform.Android)
		{


			mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");

			Debug.Log("mJavaClass:" + mJavaClass);

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{       
					mJavaClass.CallStatic("init", jo);
				}
			}        
		}
	}
	public override void ShowRank()
	{
		if(!isInit)
		{
			initSDK();
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("ShowRankBySDK.");
			mJavaClass.CallStatic("ShowRank");
		}     
	}
	public override void SubmitScore(int score)
	{
		if(!isInit)
		{
			initSDK();
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// The score is sent as a float.
			mJavaClass.CallStatic("Submit", score*1f);
		}      
	}
}
