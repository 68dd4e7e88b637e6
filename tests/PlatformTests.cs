/*
 * Checks the platform SDK layer. SDKManager asks SDKFactory for an SDKInstance subclass matching
 * its type field, and each instance either logs the base behaviour or calls native platform
 * classes. The tests read the engine log to see which calls were made. Native Android calls appear
 * only after EngineHost.SetPlatform switches the runtime platform.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : Scene
{
	[Fact]
	public void SDKManagerBuildsItsTypesSDKAtStartAndReportsToIt()
	{
		// The object starts inactive so type is set before the manager wakes. The instance
		// registers on activation, but sdkInstance exists only after one frame.
		GameObject go = Inactive("SDKManager");
		SDKManager manager = go.AddComponent<SDKManager>();
		manager.type = SDKType.Qihoo;
		go.SetActive(true);
		Assert.Same(manager, SDKManager.instance);
		Frames(1);
		Assert.IsType<QihooSDKInstance>(manager.sdkInstance);
		Assert.Contains("SDK Init.", log.ToString());
		manager.sdkInstance.buy("护盾", 4, "钻石", 20);
		manager.sdkInstance.pay(6, 1, "大礼包", 1);
		manager.sdkInstance.SubmitScore(120);
		manager.sdkInstance.ExitGame();
		Assert.Contains("SDK buy: 护盾 x4 for 20 钻石", log.ToString());
		Assert.Contains("SDK pay: 大礼包 x1 for 6", log.ToString());
		Assert.Contains("SDK SubmitScore: 120", log.ToString());
		Assert.Contains("Application.Quit", log.ToString());

		// SDKType.None must give exactly the base class, so the exact runtime type is compared
		// rather than using IsType.
		Assert.Equal(typeof(SDKInstance), new SDKFactory().CreateSDKInstance(SDKType.None).GetType());
		Assert.IsType<WandoujiaSDKInstance>(new SDKFactory().CreateSDKInstance(SDKType.WanDouJia));
	}

	[Fact]
	public void WandoujiaReachesThePlatformOnlyOnAndroidAndInitialisesOnce()
	{
		SDKInstance offAndroid = new SDKFactory().CreateSDKInstance(SDKType.WanDouJia);
		offAndroid.ShowRank();
		offAndroid.SubmitScore(10);
		// Off Android, the Wandoujia calls reach no native code at all.
		Assert.DoesNotContain("Android", log.ToString());

		EngineHost.SetPlatform(RuntimePlatform.Android);
		SDKInstance sdk = new SDKFactory().CreateSDKInstance(SDKType.WanDouJia);
		sdk.ShowRank();
		sdk.SubmitScore(10);
		string text = log.ToString();
		// A single lookup of the native class across ShowRank and SubmitScore shows the instance
		// initialises once and reuses it.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "class com.wdj.sdk.API"));
		Assert.Contains("com.wdj.sdk.API.init(com.unity3d.player.UnityPlayer.currentActivity)", text);
		Assert.Contains("com.wdj.sdk.API.ShowRank()", text);
		Assert.Contains("com.wdj.sdk.API.Submit(10)", text);
	}

	[Fact]
	public void BaiduExitsThroughThePlatformOnlyAfterInit()
	{
		SDKInstance sdk = new SDKFactory().CreateSDKInstance(SDKType.Baidu);
		// Before Init, exiting only logs its message and does not reach the native quitGame.
		sdk.ExitGame();
		Assert.Contains("Use Baidu Exit.", log.ToString());
		Assert.DoesNotContain("quitGame", log.ToString());
		sdk.Init();
		sdk.ExitGame();
		Assert.Contains("com.duoku.platform.demo.single.MainActivity.quitGame()", log.ToString());
	}
}
