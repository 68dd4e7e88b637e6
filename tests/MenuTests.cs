/*
 * Drives the start menu through its public entry points and checks the boat, the crew, the role
 * browser and the pay flows against what the scene and the log show afterwards. Each test calls a
 * controller, sends a message, presses a key or sets touches, then runs Frames before it reads
 * names, labels and active flags. Most prices are checked by the balance left over, so the asserts
 * also fix what each unlock and upgrade costs. StartSceneCtrlTests builds the menu itself, while
 * MenuTests reads game, Panel, Log, Diamonds and Coins from its base class.
 */
using UnityEngine;
using Xunit;

public class StartSceneCtrlTests : Scene
{
	[Fact]
	public void StartSceneBuildsTheBoatForTheRoleLevelWithItsCrew()
	{
		Scenes.BuildMenu();
		LTUIInterface.instance.SelectRole(2);
		// The level is saved after the role is selected but before the frame runs, and the boat
		// built on that frame still follows it: level 4 gives Boat4, and both crew seats, pos2 and
		// pos3, are filled.
		PlayerPrefs.SetInt("RoleLevel2", 4);
		Frames(1);
		Transform boat = GameObject.Find("BoatPlace").transform.GetChild(0);
		Assert.Equal("Boat4(Clone)", boat.name);
		Assert.Equal("Role2(Clone)", boat.Find("pos1").GetChild(0).name);
		Assert.Equal("Xiaobai(Clone)", boat.Find("pos2").GetChild(0).name);
		Assert.Equal("Monkey(Clone)", boat.Find("pos3").GetChild(0).name);
		// The role placed in pos1 is already playing its hello animation after a single frame.
		Assert.True(boat.Find("pos1").GetChild(0).GetComponent<Animation>()["hello"].enabled);
	}
}

public class MenuTests : Menu
{
	static Transform Boat() { return GameObject.Find("BoatPlace").transform.GetChild(0); }

	[Fact]
	public void CrewJoinsFromLevelTwoAndFourBehindTheirFlags()
	{
		StartSceneCtrl ctrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
		// The menu starts with no crew member in pos2.
		Assert.Equal(0, Boat().Find("pos2").childCount);
		PlayerPrefs.SetInt("RoleLevel1", 3);
		// Rebuilding replaces the boat rather than adding a second one: BoatPlace keeps a single
		// child, now Boat3 for level 3.
		ctrl.UpdateBoatAndRoles(1);
		Frames(1);
		Assert.Equal(1, GameObject.Find("BoatPlace").transform.childCount);
		Assert.Equal("Boat3(Clone)", Boat().name);
		// At level 3 only pos2 is filled and pos3 stays empty, while level 4 in the first test
		// filled both seats.
		Assert.Equal(1, Boat().Find("pos2").childCount);
		Assert.Equal(0, Boat().Find("pos3").childCount);
		PlayerPrefs.SetInt("RoleLevel1", 5);
		// At level 5 with showMonkey off, pos2 keeps its member and pos3 stays empty, so the flag
		// alone keeps the monkey out.
		Master.showMonkey = false;
		ctrl.UpdateBoatAndRoles(1);
		Frames(1);
		Assert.Equal(1, Boat().Find("pos2").childCount);
		Assert.Equal(0, Boat().Find("pos3").childCount);
		// With showXiaobai off, both seats end up empty even though showMonkey is back on.
		Master.showXiaobai = false;
		Master.showMonkey = true;
		ctrl.UpdateBoatAndRoles(1);
		Frames(1);
		Assert.Equal(0, Boat().Find("pos2").childCount + Boat().Find("pos3").childCount);
	}

	[Fact]
	public void ZoomInOpensTheRolesPanelAndClosingZoomsOutToTheMenu()
	{
		GameObject.Find("Start").SendMessage("ZoomIn");
		// After 49 frames the camera zoom is still playing and the panel is hidden; two more
		// frames show it, so the panel opens on frame 50 or 51.
		Frames(49);
		Assert.False(Panel("RolesPanel").activeSelf);
		Assert.True(GameObject.Find("Camera").GetComponent<Animation>()["cameraZoomIn"].enabled);
		Frames(2);
		Assert.True(Panel("RolesPanel").activeSelf);
		Assert.True(MusicManager.instance.soundSource.isPlaying);

		// D moves the browser to role 1 before the panel is closed, and closing selects the role
		// being shown.
		EngineHost.PressKey(KeyCode.D);
		Frames(1);
		Panel("RolesPanel").SendMessage("OnClose");
		Assert.Equal(1, game.GetSelectedRoleId());
		Assert.False(Panel("RolesPanel").activeSelf);
		// Closing hides the roles panel at once; the main panel is back within 51 frames.
		Frames(51);
		Assert.True(Panel("MainPanel").activeSelf);
	}

	[Fact]
	public void RoleBrowserCyclesTheRolesWithTheirDetails()
	{
		LTUIManager.instance.ShowPanel("RolesPanel");
		Frames(1);
		RolesUI roles = Panel("RolesPanel").GetComponent<RolesUI>();
		// Role 0 starts unlocked, so its buy button is hidden.
		Assert.True(game.IsRoleUnlock(0));
		Assert.Equal("小新", roles.nameLabel.text);
		Assert.False(roles.buyButton.activeSelf);

		// Role 1 is locked: its buy button shows and its upgrade button is hidden. Info1 reads 30
		// and Info2 reads 0/50, matching the 30 diamonds and the 50 of item 54 that unlock it in
		// the other tests.
		EngineHost.PressKey(KeyCode.D);
		Frames(1);
		Assert.Equal(1, roles.curRoleId);
		Assert.Equal("冲浪小新", roles.nameLabel.text);
		Assert.Equal("吸铁石", roles.skillLabel.text);
		Assert.Equal("LV.1", roles.curLevelLabel.text);
		Assert.Equal("金币+0%", roles.jinbiLabel.text);
		Assert.True(roles.buyButton.activeSelf);
		Assert.False(roles.upgradeButton.activeSelf);
		Assert.Equal("30", roles.payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text);
		Assert.Equal("0/50", roles.payInfoObj.transform.Find("Info2/price").GetComponent<UILabel>().text);
		Assert.Equal("xr_manxin", roles.Hearts.GetChild(0).GetComponent<UISprite>().spriteName);
		Assert.Equal("xr_kongxin", roles.Hearts.GetChild(1).GetComponent<UISprite>().spriteName);
		Assert.Equal("xr_huangdian", roles.nodes.transform.Find("1").GetComponent<UISprite>().spriteName);
		Assert.Equal("xr_lvdian", roles.nodes.transform.Find("2").GetComponent<UISprite>().spriteName);
		Assert.Equal("xr_huidian", roles.nodes.transform.Find("3").GetComponent<UISprite>().spriteName);
		// The boat's pos1 follows the role being browsed, here Role1.
		Assert.Equal("Role1(Clone)", Boat().Find("pos1").GetChild(0).name);

		// Two presses of A from role 1 go to 0 and then to 4, so the browser wraps from the first
		// role to the last. Role 4 is priced in money and hides Info2.
		EngineHost.PressKey(KeyCode.A);
		Frames(1);
		EngineHost.PressKey(KeyCode.A);
		Frames(1);
		Assert.Equal(4, roles.curRoleId);
		Assert.Equal("6 元", roles.payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text);
		Assert.False(roles.payInfoObj.transform.Find("Info2").gameObject.activeSelf);

		// A drag of 30 to the left with 5 of drift counts as a swipe and moves from role 4 to role
		// 0, wrapping forward; dragging on within the same touch changes nothing, so one touch
		// swipes only once.
		EngineHost.SetTouches(new Vector2(500, 300));
		Frames(1);
		EngineHost.SetTouches(new Vector2(470, 305));
		Frames(1);
		Assert.Equal(0, roles.curRoleId);
		EngineHost.SetTouches(new Vector2(400, 300));
		Frames(1);
		Assert.Equal(0, roles.curRoleId);
		EngineHost.SetTouches();
		Frames(1);
		// After the touch is released, a drag of 100 straight up moves no role.
		EngineHost.SetTouches(new Vector2(500, 300));
		Frames(1);
		EngineHost.SetTouches(new Vector2(500, 400));
		Frames(1);
		Assert.Equal(0, roles.curRoleId);

		// While the upgrade panel is open, D is ignored; once that panel is closed, D moves the
		// browser again.
		LTUIManager.instance.ShowPanel("UpgradePanel", 500);
		EngineHost.PressKey(KeyCode.D);
		Frames(1);
		Assert.Equal(0, roles.curRoleId);
		Panel("UpgradePanel").SendMessage("OnClose");
		EngineHost.PressKey(KeyCode.D);
		Frames(1);
		Assert.Equal(1, roles.curRoleId);
		// Starting the game with role 1 still locked opens the lock alert; after that alert is
		// closed, D moves on to role 2.
		roles.SendMessage("StartGame");
		Panel("LockRoleAlertView").SendMessage("OnClose");
		EngineHost.PressKey(KeyCode.D);
		Frames(1);
		Assert.Equal(2, roles.curRoleId);
	}

	[Fact]
	public void RoleBrowserButtonsBuyUpgradeStoreAndStart()
	{
		LTUIManager.instance.ShowPanel("RolesPanel");
		Frames(1);
		GameObject panel = Panel("RolesPanel");
		RolesUI roles = panel.GetComponent<RolesUI>();
		// The browser moves to the locked role 1, so StartGame only raises the lock alert.
		roles.NextBtnClick();
		panel.SendMessage("StartGame");
		Assert.True(Panel("LockRoleAlertView").activeSelf);
		// 30 diamonds are exactly role 1's price; once it is bought, the upgrade button shows with
		// 4 in its num label.
		game.AddPlayerCurrency(CurrencyType.Diamond, 30);
		panel.SendMessage("OnBuy");
		Assert.True(game.IsRoleUnlock(1));
		Assert.True(roles.upgradeButton.activeSelf);
		Assert.Equal("4", roles.upgradeNum.transform.Find("num").GetComponent<UILabel>().text);

		panel.SendMessage("OnUpgrade");
		Assert.True(Panel("UpgradePanel").activeSelf);
		Assert.Equal(1, Panel("UpgradePanel").GetComponent<UpgradeUI>().roleId);
		Assert.Equal("LV.1", Panel("UpgradePanel").GetComponent<UpgradeUI>().levelLabel.text);
		roles.BuyGoodsInStore();
		Assert.True(Panel("StorePanel").activeSelf);

		// With role 1 now unlocked, StartGame hides the browser, selects the role, shows the
		// loading panel and logs step 5.
		panel.SendMessage("StartGame");
		Assert.False(panel.activeSelf);
		Assert.Equal(1, game.GetSelectedRoleId());
		Assert.True(Panel("LoadGameScenePanel").activeSelf);
		Assert.Contains("Step log: 5", Log);
	}

	[Fact]
	public void UnlockingRolesByItemsDiamondsCoinsOrPayment()
	{
		// Fifty of item 54 unlock role 1 and are all used up.
		ItemManager.instance.AddItem(54, 50);
		game.PayUnlockRole(1);
		Assert.True(game.IsRoleUnlock(1));
		Assert.Equal(0, ItemManager.instance.GetItemById(54).quantity);

		// Role 2 costs 60 diamonds: adding 70 leaves 10, and the log records both the cost entry
		// and the SDK purchase.
		game.AddPlayerCurrency(CurrencyType.Diamond, 70);
		game.PayUnlockRole(2);
		Assert.True(game.IsRoleUnlock(2));
		Assert.Equal(10, Diamonds);
		Assert.Contains("Currency cost log: 102", Log);
		Assert.Contains("SDK buy: 解锁好学生小新 x1 for 60 钻石", Log);

		// Role 3 costs 50000 coins. With no coins, a Gold60000 payment is requested and
		// buyCurrencyTarget records UnlockRole3; after 50000 coins are added, the unlock spends
		// all of them.
		game.PayUnlockRole(3);
		Assert.False(game.IsRoleUnlock(3));
		Assert.Contains("Payment Gold60000: unpaid", Log);
		Assert.Equal(LTUIInterface.BuyCurrencyTarget.UnlockRole3, game.buyCurrencyTarget);
		game.AddPlayerCurrency(CurrencyType.Coin, 50000);
		game.PayUnlockRole(3);
		Assert.True(game.IsRoleUnlock(3));
		Assert.Equal(0, Coins);

		// Role 4 is bought only through the UnlockRole5 payment and unlocks once that payment
		// succeeds.
		game.PayUnlockRole(4);
		Assert.False(game.IsRoleUnlock(4));
		Assert.Contains("Payment UnlockRole5: unpaid", Log);
		game.OnPaymentSuccess(ChargeID.UnlockRole5);
		Assert.True(game.IsRoleUnlock(4));
	}

	[Fact]
	public void UnlockShortOfDiamondsAsksFirstWhenConfirmationIsNeededAndFinishesOnPayment()
	{
		// With confirmation on and no diamonds, the unlock opens the diamond alert as type 1 and
		// starts no payment until OnSure. The successful Diamond70 payment then finishes the
		// unlock, leaving 70 - 30 = 40 diamonds, and hides the alert.
		AldeniaManager.instance.aldeniaSDK.needPaymentConfirm = true;
		game.PayUnlockRole(1);
		Assert.True(Panel("BuyDiamondAlertView").activeSelf);
		Assert.Equal(1, BuyDiamondUI.type);
		Assert.DoesNotContain("Payment", Log);
		Panel("BuyDiamondAlertView").SendMessage("OnSure");
		Assert.Contains("Payment Diamond70: unpaid", Log);
		Assert.Equal(0, Diamonds);
		Assert.False(game.IsRoleUnlock(1));

		game.OnPaymentSuccess(ChargeID.Diamond70);
		Assert.True(game.IsRoleUnlock(1));
		Assert.Equal(40, Diamonds);
		Assert.False(Panel("BuyDiamondAlertView").activeSelf);
	}

	[Fact]
	public void UpgradeStepsHaveTheirOwnPrices()
	{
		// Level 1 to 2 costs 1000 coins: 1500 leaves 500.
		game.AddPlayerCurrency(CurrencyType.Coin, 1500);
		game.PayUpgradeRole(0);
		Assert.Equal(2, game.GetRoleLevel(0));
		Assert.Equal(500, Coins);
		Assert.Contains("Currency cost log: 912", Log);

		// With 500 coins, level 2 to 3 goes to the UpgradeRole2_3 payment, and the level stays at
		// 2 until that payment succeeds.
		game.PayUpgradeRole(0);
		Assert.Contains("Payment UpgradeRole2_3: unpaid", Log);
		Assert.Equal(2, game.GetRoleLevel(0));
		game.OnPaymentSuccess(ChargeID.UpgradeRole2_3);
		Assert.Equal(3, game.GetRoleLevel(0));

		// Level 3 to 4 costs 60 diamonds: with none, Diamond70 is bought, and its success upgrades
		// the role and leaves 10.
		game.PayUpgradeRole(0);
		Assert.Contains("Payment Diamond70: unpaid", Log);
		game.OnPaymentSuccess(ChargeID.Diamond70);
		Assert.Equal(4, game.GetRoleLevel(0));
		Assert.Equal(10, Diamonds);

		// Level 4 to 5 costs 110 diamonds; while short of them with confirmation on, the diamond
		// alert opens as type 2.
		AldeniaManager.instance.aldeniaSDK.needPaymentConfirm = true;
		game.PayUpgradeRole(0);
		Assert.Equal(2, BuyDiamondUI.type);
		Assert.True(Panel("BuyDiamondAlertView").activeSelf);
		game.AddPlayerCurrency(CurrencyType.Diamond, 110);
		game.PayUpgradeRole(0);
		Assert.Equal(5, game.GetRoleLevel(0));
		Assert.Equal(0, Diamonds);
		// Level 5 is the cap: one more upgrade leaves the level at 5.
		game.PayUpgradeRole(0);
		Assert.Equal(5, game.GetRoleLevel(0));
	}

	[Fact]
	public void UpgradeShortOfCoinsAsksForCoinsWhenConfirmationIsNeeded()
	{
		// Short of coins for the first step with confirmation on, the coin alert opens as type 0.
		// OnSure requests Gold10000, and closing the alert leaves the level at 1.
		AldeniaManager.instance.aldeniaSDK.needPaymentConfirm = true;
		game.PayUpgradeRole(0);
		Assert.Equal(0, BuyCoinUI.type);
		Assert.True(Panel("BuyCoinAlertView").activeSelf);
		Panel("BuyCoinAlertView").SendMessage("OnSure");
		Assert.Contains("Payment Gold10000: unpaid", Log);
		Panel("BuyCoinAlertView").SendMessage("OnClose");
		Assert.False(Panel("BuyCoinAlertView").activeSelf);
		Assert.Equal(1, game.GetRoleLevel(0));
	}

	[Fact]
	public void UpgradePanelUpgradesItsRoleAndShowsTheLevel()
	{
		GameObject panel = Panel("UpgradePanel");
		// Role 2's first step also costs 1000 coins, and the panel's level label follows the new
		// level.
		LTUIManager.instance.ShowPanel("UpgradePanel", 500);
		panel.GetComponent<UpgradeUI>().roleId = 2;
		game.AddPlayerCurrency(CurrencyType.Coin, 1000);
		panel.SendMessage("OnUpgrade");
		Assert.Equal(2, game.GetRoleLevel(2));
		Assert.Equal("LV.2", panel.GetComponent<UpgradeUI>().levelLabel.text);

		// The max-level payment takes the role straight from level 2 to level 5 and updates the
		// label.
		game.PayMaxLevelUpgradeRold(2);
		Assert.Contains("Payment UpgradeRoleMax: unpaid", Log);
		game.OnPaymentSuccess(ChargeID.UpgradeRoleMax);
		Assert.Equal(5, game.GetRoleLevel(2));
		Assert.Equal("LV.5", panel.GetComponent<UpgradeUI>().levelLabel.text);
	}
}
