/*
 * Drives the menu and in-game UI panels the way their buttons would, by sending handler names with
 * SendMessage or calling handlers directly, then checks widgets, saved preferences, currencies and
 * log lines. Each test starts from the Menu fixture, opens panels through LTUIManager and finds
 * them by name with Panel. Tests that need RowingControl build the game scene first. A payment
 * request only writes an unpaid line to the log, and the test completes it itself by calling
 * OnPaymentSuccess. Frames steps the engine so coroutines, tweens and count-ups can advance
 * between assertions.
 */
using System;
using UnityEngine;
using Xunit;

public class PanelTests : Menu
{
	[Fact]
	public void OneKeyMaxPanelShowsTheLevelFiveBoatWithRoleCrewAndAttributes()
	{
		LTUIManager.instance.ShowPanel("UpgradePanel", 500);
		// roleId must be set before OnMaxUpgrade is sent, so that the one-key max panel builds its
		// preview for role 1 and not the default role.
		Panel("UpgradePanel").GetComponent<UpgradeUI>().roleId = 1;
		Panel("UpgradePanel").SendMessage("OnMaxUpgrade");
		GameObject panel = Panel("OneKeyFullLevelPanel");
		// The preview boat is the first child under Left/Boat. The test expects the level-five
		// boat, role 1 seated at pos1 and two crew models split across pos2 and pos3.
		Transform boat = panel.transform.Find("Left/Boat").GetChild(0);
		Assert.Equal("Boat5(Clone)", boat.name);
		Assert.Equal(LayerMask.NameToLayer("UI"), boat.gameObject.layer);
		Assert.Equal("Role1(Clone)", boat.Find("pos1").GetChild(0).name);
		// The seated role's idle clip must already be playing when the panel opens.
		Assert.True(boat.Find("pos1").GetChild(0).GetComponent<Animation>()["idle01"].enabled);
		Assert.Equal(2, boat.Find("pos2").childCount + boat.Find("pos3").childCount);
		Assert.Equal("金币+30%", panel.GetComponent<UpgradeMaxUI>().maxCoinAttrLabel.text);
		Assert.Equal("成绩+30%", panel.GetComponent<UpgradeMaxUI>().maxPropAttrLabel.text);

		// Sending OnMaxUpgrade to the max panel only requests the UpgradeRoleMax charge, and
		// nothing changes until that payment succeeds.
		panel.SendMessage("OnMaxUpgrade");
		Assert.Contains("Payment UpgradeRoleMax: unpaid", Log);
		game.OnPaymentSuccess(ChargeID.UpgradeRoleMax);
		Assert.Equal(5, game.GetRoleLevel(1));
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void DailyRewardMarksTodayAndPaysItOnce()
	{
		// With no saved loginDay, day one (item 0) is marked by its arrow and a highlighted ribbon
		// sprite.
		GameObject panel = Panel("SevenDayReward");
		SevenDayRewardUI reward = panel.GetComponent<SevenDayRewardUI>();
		Assert.True(reward.items[0].transform.Find("arrow").gameObject.activeSelf);
		Assert.Equal("dl_lvsetiao", reward.items[0].transform.Find("ribbon").GetComponent<UISprite>().spriteName);
		// Claiming pays 100 coins, closes the panel and shows the amount in AlertTip.
		panel.SendMessage("OnSure");
		Assert.Equal(100, Coins);
		Assert.False(panel.activeSelf);
		Assert.Equal("获得100金币", Panel("AlertTip").GetComponentInChildren<UILabel>().text);
		// loginDay is stored encoded through MD5Code. Decoded, it is today's day of the month
		// followed by "_1_1" after the first claim.
		Assert.Equal(DateTime.Now.Day + "_1_1", MD5Code.Decode(PlayerPrefs.GetString("loginDay")));

		// Hiding the arrow by hand and re-enabling the panel shows that reopening on an already
		// claimed day does not mark the item again.
		reward.items[0].transform.Find("arrow").gameObject.SetActive(false);
		panel.SetActive(true);
		Assert.False(reward.items[0].transform.Find("arrow").gameObject.activeSelf);
	}

	[Fact]
	public void LoginStreakGrowsAcrossDaysUpToDaySeven()
	{
		GameObject panel = Panel("SevenDayReward");
		SevenDayRewardUI reward = panel.GetComponent<SevenDayRewardUI>();
		// This always gives a day from 1 to 28 that differs from today. For example, day 28 maps
		// to 1 and day 31 maps to 4.
		int otherDay = DateTime.Now.Day % 28 + 1;
		// Each case is the saved value, the day expected to be marked and the expected coin gain.
		// A streak of 3 saved on another day moves to day 4, and a streak of 7 stays at day 7. A
		// same-day value ending in 0 still shows and pays day 2.
		foreach ((string saved, int day, int coins) in new[] { (otherDay + "_3_1", 4, 600), (otherDay + "_7_1", 7, 2000), (DateTime.Now.Day + "_2_0", 2, 200) })
		{
			// The panel is switched off before the value is written and switched on afterwards, so
			// that it reads loginDay again when it is enabled.
			panel.SetActive(false);
			PlayerPrefs.SetString("loginDay", MD5Code.Encode(saved));
			panel.SetActive(true);
			Assert.True(reward.items[day - 1].transform.Find("arrow").gameObject.activeSelf);
			// The gain is measured as a difference because coins accumulate across the loop.
			int before = Coins;
			panel.SendMessage("OnSure");
			Assert.Equal(coins, Coins - before);
		}
	}

	/// <summary>
	/// One frame lets the built scene set up RowingControl. runScore is written before the panel
	/// opens, so the panel shows that score and submits it.
	/// </summary>
	ResurrectUI Revive(int score)
	{
		Scenes.BuildGame();
		Frames(1);
		RowingControl.instance.playerFlags.runScore = score;
		LTUIManager.instance.ShowPanel("ResurrectPanel");
		return Panel("ResurrectPanel").GetComponent<ResurrectUI>();
	}

	[Fact]
	public void RevivePanelCountsTheScoreUpThenOffersItsButtons()
	{
		ResurrectUI revive = Revive(500);
		Assert.Equal("最高成绩:500", revive.detailLabel.text);
		Assert.Contains("SDK SubmitScore: 500", Log);
		// The buttons stay hidden while the score counts up. After 20 frames the label is partway,
		// somewhere between 1 and 499.
		Assert.False(revive.resurrentGroup.activeSelf);
		Frames(20);
		Assert.InRange(int.Parse(revive.scoreLabel.text), 1, 499);
		// A close sent while the count-up is running is ignored.
		revive.SendMessage("OnClose");
		Assert.True(revive.gameObject.activeSelf);
		Frames(40);
		Assert.Equal("500", revive.scoreLabel.text);
		Assert.True(revive.resurrentGroup.activeSelf && revive.upgradeGroup.activeSelf && revive.closeGroup.activeSelf);
		Assert.True(revive.upgradeMask.activeSelf);
		Assert.Equal("4", revive.upgradeNumObj.transform.Find("num").GetComponent<UILabel>().text);
		// Closing is still refused here. It succeeds below only after the upgrade mask has gone.
		revive.SendMessage("OnClose");
		Assert.True(revive.gameObject.activeSelf);

		revive.SendMessage("OnUpgrade");
		Assert.True(Panel("UpgradePanel").activeSelf);
		// Writing RoleLevel0 stands for a finished upgrade. One frame lets the revive panel notice
		// it and hide its mask.
		PlayerPrefs.SetInt("RoleLevel0", 2);
		Frames(1);
		Assert.False(revive.upgradeMask.activeSelf);
		revive.SendMessage("OnClose");
		// A successful close hides both the revive panel and the run HUD and opens GameOverPanel.
		Assert.False(revive.gameObject.activeSelf || Panel("GameRunPanel").activeSelf);
		Assert.True(Panel("GameOverPanel").activeSelf);
	}

	[Fact]
	public void ReviveByDiamondsOrPaymentOrGiveUp()
	{
		ResurrectUI revive = Revive(100);
		// Sixty frames let the count-up finish, so the buttons are live.
		Frames(60);
		Master.gameState = GameState.Pause;
		// With no diamonds, reviving falls back to a Resurrection payment request and the panel
		// stays open.
		revive.SendMessage("OnResurrection");
		Assert.Contains("Payment Resurrection: unpaid", Log);
		Assert.True(revive.gameObject.activeSelf);
		game.AddPlayerCurrency(CurrencyType.Diamond, 10);
		// Ten diamonds cover the revive. They are all spent, the panel hides and the run resumes.
		revive.SendMessage("OnResurrection");
		Assert.False(revive.gameObject.activeSelf);
		Assert.True(Panel("GameRunPanel").activeSelf);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(0, Diamonds);

		LTUIManager.instance.ShowPanel("ResurrectPanel");
		// timeScale is zeroed first so the test can see PlayerCancelSurrection restore it to 1
		// while opening game over.
		Time.timeScale = 0;
		game.PlayerCancelSurrection();
		Assert.False(revive.gameObject.activeSelf);
		Assert.True(Panel("GameOverPanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ReviveHintFollowsPlayCountAndLevel()
	{
		ResurrectUI revive = Revive(0);
		Frames(60);
		// On the first play neither button gets a pulsing TweenScale, and the play counter reads 1
		// after this run.
		Assert.Null(revive.resurrentGroup.GetComponent<TweenScale>());
		Assert.Null(revive.upgradeGroup.GetComponent<TweenScale>());
		Assert.Equal(1, PlayerPrefs.GetInt("PlayGameCount_reg"));
		revive.updateBtnEffectAndTip();
		Assert.NotNull(revive.resurrentGroup.GetComponent<TweenScale>());
		Assert.Null(revive.upgradeGroup.GetComponent<TweenScale>());
		// At a play count of 10, repeated updates end with a tween on the upgrade button.
		PlayerPrefs.SetInt("PlayGameCount_reg", 10);
		for (int i = 0; i < 10; i++) revive.updateBtnEffectAndTip();
		Assert.NotNull(revive.upgradeGroup.GetComponent<TweenScale>());
		UnityEngine.Object.DestroyImmediate(revive.upgradeGroup.GetComponent<TweenScale>());
		// At role level 5, the level the one-key max upgrade reaches, no further update adds the
		// upgrade tween back.
		PlayerPrefs.SetInt("RoleLevel0", 5);
		for (int i = 0; i < 10; i++) revive.updateBtnEffectAndTip();
		Assert.Null(revive.upgradeGroup.GetComponent<TweenScale>());
	}

	[Fact]
	public void NicknameClearsOnFirstEditAndReachesTheRankPanel()
	{
		// RankPanel is opened first so its nickname label can be checked once the nickname is
		// confirmed.
		LTUIManager.instance.ShowPanel("RankPanel");
		LTUIManager.instance.ShowPanel("UpdateNicknamePanel");
		GameObject panel = Panel("UpdateNicknamePanel");
		UpdateNicknameUI nickname = panel.GetComponent<UpdateNicknameUI>();
		// Confirming the untouched initial text stores an empty nickname and closes the panel.
		nickname.inputText.text = "placeholder";
		panel.SendMessage("OnConfirm");
		Assert.Equal(string.Empty, AldeniaManager.instance.aldeniaSDK.nickname);
		Assert.False(panel.activeSelf);

		// The first OnEditor clears the field. A later OnEditor keeps the typed text.
		nickname.OnEditor();
		Assert.Equal(string.Empty, nickname.inputText.text);
		nickname.inputText.text = "Tom";
		nickname.OnEditor();
		nickname.OnConfirm();
		Assert.Equal("Tom", AldeniaManager.instance.aldeniaSDK.nickname);
		Assert.Equal("Tom", Panel("RankPanel").GetComponent<RankUI>().nicknameLabel.text);
	}

	[Fact]
	public void TreasureBoxSpinsBobsAndCountsATouch()
	{
		Scenes.BuildGame();
		LTUIManager.instance.ShowPanel("GameRunPanel");
		// The box is created inactive so its collider, curve and component are in place before it
		// wakes.
		GameObject go = Inactive("box");
		go.AddComponent<Collider>();
		TresureBox box = go.AddComponent<TresureBox>();
		box.WaterClip = Sine();
		go.SetActive(true);
		box.Init();
		Frames(5);
		// The bob height is WaterClip at the current time scaled by 0.3, checked to four decimal
		// places.
		Assert.Equal(box.WaterClip.Evaluate(Time.time) * 0.3f, go.transform.localPosition.y, 4);
		Assert.NotEqual(0, go.transform.rotation.eulerAngles.z);
		int boxes = ItemDropMgr.GetBoxCount();
		// A new object named "boat" with a collider counts as a touch by the next frame. The box
		// hides, the box count rises by one, the run score becomes 100 and the HUD label and
		// animation update.
		new GameObject("boat").AddComponent<Collider>();
		Frames(1);
		Assert.False(go.activeSelf);
		Assert.Equal(boxes + 1, ItemDropMgr.GetBoxCount());
		Assert.Equal(100, game.GetPlayerRunScore());
		GameRunUI hud = Panel("GameRunPanel").GetComponent<GameRunUI>();
		Assert.Equal((boxes + 1).ToString(), hud.boxLabel.text);
		Assert.True(hud.boxAni["box"].enabled);
	}

	[Fact]
	public void IceCreamHidesAndReachesTheHud()
	{
		LTUIManager.instance.ShowPanel("GameRunPanel");
		GameObject go = new GameObject("XueGao");
		go.AddComponent<Collider>();
		go.AddComponent<XueGao>();
		// The same "boat" touch hides the ice cream, shows +3 on the HUD, plays its animation and
		// a sound, and logs no error.
		new GameObject("boat").AddComponent<Collider>();
		Frames(1);
		Assert.False(go.activeSelf);
		GameRunUI hud = Panel("GameRunPanel").GetComponent<GameRunUI>();
		Assert.Equal("+3", hud.bingGanLabel.text);
		Assert.True(hud.bingGanAni["bingGan"].enabled);
		Assert.True(MusicManager.instance.soundSource.isPlaying);
		Assert.DoesNotContain("Error", Log);
	}

	[Fact]
	public void SkipEndsTheCutscene()
	{
		Scenes.BuildGame();
		GameObject cg = RowingControl.instance.cgAnimation.gameObject;
		// SkipCG hides the cutscene object and puts the game straight into Running.
		new GameObject("Skip").AddComponent<SkipCGUI>().SkipCG();
		Assert.False(cg.activeSelf);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	[Fact]
	public void RankTestDrawsItsButton()
	{
		new GameObject("RankTest").AddComponent<RankTest>();
		// ClickButton reports whether a GUI button with that caption was drawn, so only the
		// RankTest caption succeeds.
		Assert.False(EngineHost.ClickButton("Other"));
		Assert.True(EngineHost.ClickButton("Get RankData"));
	}
}
