/*
 * Exercises buying: the store panel built from its goods data, paging by buttons and by drag, and
 * prop purchases made in a run or in the store. When diamonds run short, the purchase opens a
 * diamond alert and remembers a target that a later Diamond20 payment completes. The tests also
 * check each product's credit on payment success and the wallet limits. Payments only log an
 * unpaid request until the test calls OnPaymentSuccess. Store goods are found by their names,
 * good1 to good11, under parentTransform.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : Menu
{
	StoreUI OpenStore()
	{
		LTUIManager.instance.ShowPanel("StorePanel");
		// One frame lets the store build its goods before they are read.
		Frames(1);
		return Panel("StorePanel").GetComponent<StoreUI>();
	}

	static Transform Good(StoreUI store, int n) { return store.parentTransform.Find("good" + n); }

	[Fact]
	public void StoreShowsTheGoodsFromItsDataAndBuysThem()
	{
		StoreUI store = OpenStore();
		Assert.Equal(11, store.parentTransform.childCount);
		Assert.Equal("20钻石", Good(store, 1).Find("Label").GetComponent<UILabel>().text);
		Assert.Equal("12 元", Good(store, 5).Find("Button/Label").GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(630, 210, 0), Good(store, 8).localPosition);
		// good8 sits 660 to the right of good5, which is one page width as seen in the paging test
		// below.
		Assert.Equal(new Vector3(-30, -250, 0), Good(store, 5).localPosition);
		// good9 is hidden, so a click on its button buys nothing, but BuyProp called directly
		// still buys it with 20 diamonds, giving 4 shields.
		Assert.False(Good(store, 9).gameObject.activeSelf);
		Assert.Equal("20", Good(store, 10).Find("Button/buttonLabel").GetComponent<UILabel>().text);

		Good(store, 2).Find("Button").SendMessage("OnClick");
		Assert.Contains("Payment Diamond70: unpaid", Log);
		Good(store, 7).Find("Button").SendMessage("OnClick");
		Assert.Contains("Payment Gold30000: unpaid", Log);
		// Payment goods only log a request, so both balances stay at zero.
		Assert.Equal(0, Coins + Diamonds);

		game.AddPlayerCurrency(CurrencyType.Diamond, 20);
		Good(store, 9).Find("Button").SendMessage("OnClick");
		Assert.Equal(0, game.GetPropNum(PropType.Shield));
		store.BuyProp(Good(store, 9).gameObject);
		Assert.Equal(4, game.GetPropNum(PropType.Shield));

		store.OnClose();
		Assert.False(Panel("StorePanel").activeSelf);
	}

	[Fact]
	public void StorePagesStayInBoundsByButtonsAndDrag()
	{
		StoreUI store = OpenStore();
		store.NextBtnClick();
		// The second Next click is clamped, so the column stops at the last page, 1.
		store.NextBtnClick();
		Assert.Equal(1, store.curColumnId);
		Frames(60);
		Assert.Equal(-660, store.DragPanel.localPosition.x, 1);
		// After the slide, the panel has moved by -660 and its clip offset by +660, so the visible
		// window follows the content.
		Assert.Equal(660, store.DragPanel.GetComponent<UIPanel>().clipOffset.x, 1);
		store.PreBtnClick();
		store.PreBtnClick();
		Assert.Equal(0, store.curColumnId);

		// A drag past one page snaps to column 1. A short drag of -200 snaps back to column 0, and
		// the panel then slides home to 0.
		store.DragPanel.localPosition = new Vector3(-1000, 0, 0);
		store.SendMessage("DragIcon");
		store.SendMessage("AdjustIconsAfterDrag");
		Assert.Equal(1, store.curColumnId);
		store.DragPanel.localPosition = new Vector3(-200, 0, 0);
		store.SendMessage("DragIcon");
		store.SendMessage("AdjustIconsAfterDrag");
		Assert.Equal(0, store.curColumnId);
		Frames(60);
		Assert.Equal(0, store.DragPanel.localPosition.x, 1);
	}

	[Fact]
	public void DoubleCoinShowsOwnedAndItsCoinAnimationPaysFiftyThousand()
	{
		StoreUI store = OpenStore();
		game.OnPaymentSuccess(ChargeID.DoubleCoin);
		Assert.True(game.IsDoubleCoin);
		Frames(1);
		// Once double coin is owned, good5's button shows its owned text, and clicking it requests
		// no further payment.
		Assert.Equal("已拥有", Good(store, 5).Find("Button/Label").GetComponent<UILabel>().text);
		Good(store, 5).Find("Button").SendMessage("OnClick");
		Assert.DoesNotContain("Payment DoubleCoin", Log);

		Frames(100);
		// The 50000 coins are counted in over frames. OnClose is refused until the count ends and
		// doubleCoinObj hides.
		Assert.True(Coins > 0 && Coins < 50000);
		store.OnClose();
		Assert.True(Panel("StorePanel").activeSelf);
		Frames(110);
		Assert.Equal(50000, Coins);
		Assert.False(store.doubleCoinObj.activeSelf);
		store.OnClose();
		Assert.False(Panel("StorePanel").activeSelf);
	}

	[Fact]
	public void PropsBoughtInARunAreUsedAndAShortfallPausesForDiamonds()
	{
		LTUIManager.instance.ShowPanel("GameRunPanel");
		Master.gameState = GameState.Running;
		game.AddPlayerCurrency(CurrencyType.Diamond, 20);
		game.PayBuyProp(PropType.Magnet);
		// The pack is logged as four magnets for 20 diamonds, but three remain because one is used
		// at once in the run.
		Assert.Equal(3, game.GetPropNum(PropType.Magnet));
		Assert.Contains("SDK buy: 吸铁石 x4 for 20 钻石", Log);

		// With no diamonds left, the shield purchase pauses the run, opens a type 5 diamond alert
		// and records UseShield. Closing the alert resumes the run.
		game.PayBuyProp(PropType.Shield);
		Assert.Equal(GameState.Pause, Master.gameState);
		Assert.Equal(5, BuyDiamondUI.type);
		Assert.Equal(LTUIInterface.BuyCurrencyTarget.UseShield, game.buyCurrencyTarget);
		Panel("BuyDiamondAlertView").SendMessage("OnClose");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.False(Panel("BuyDiamondAlertView").activeSelf);

		game.PayBuyProp(PropType.StartRideShark);
		// A Diamond20 payment completes the pending shark purchase: the 20 diamonds are spent at
		// once, one shark remains and the run keeps going.
		game.OnPaymentSuccess(ChargeID.Diamond20);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(0, Diamonds);
		Assert.Equal(1, game.GetPropNum(PropType.StartRideShark));
	}

	[Fact]
	public void PropsBoughtInTheStoreByDiamondsOrAfterBuyingThem()
	{
		game.AddPlayerCurrency(CurrencyType.Diamond, 20);
		game.PayBuyPropInStore(PropType.StartRideShark);
		Assert.Equal(2, game.GetPropNum(PropType.StartRideShark));
		Assert.Equal("获得2个鲨鱼冲刺", Panel("AlertTip").GetComponentInChildren<UILabel>().text);

		// The magnet shortfall opens a type 4 alert. OnSure requests Diamond20, and its success
		// spends those diamonds on four magnets.
		game.PayBuyPropInStore(PropType.Magnet);
		Assert.Equal(4, BuyDiamondUI.type);
		Assert.Equal(LTUIInterface.BuyCurrencyTarget.BuyMagnetInStore, game.buyCurrencyTarget);
		Panel("BuyDiamondAlertView").SendMessage("OnSure");
		Assert.Contains("Payment Diamond20: unpaid", Log);
		game.OnPaymentSuccess(ChargeID.Diamond20);
		Assert.Equal(4, game.GetPropNum(PropType.Magnet));
		Assert.Equal(0, Diamonds);
	}

	[Fact]
	public void PaymentsCreditEachProductAndReport()
	{
		Scenes.BuildGame();
		Frames(1);
		(ChargeID id, Func<int> read, int gain)[] credits = {
			(ChargeID.Diamond20, () => Diamonds, 20), (ChargeID.Diamond70, () => Diamonds, 70),
			(ChargeID.Diamond180, () => Diamonds, 180), (ChargeID.Diamond600, () => Diamonds, 600),
			(ChargeID.Gold10000, () => Coins, 10000), (ChargeID.Gold30000, () => Coins, 30000),
			(ChargeID.Gold60000, () => Coins, 60000), (ChargeID.Resurrection, () => Diamonds, 10),
			(ChargeID.GiftBox, () => game.GetPropNum(PropType.Magnet), 5), (ChargeID.DoubleCoin, () => Coins, 50000),
			(ChargeID.UpgradeRole2_3, () => game.GetRoleLevel(0), 1), (ChargeID.UpgradeRoleMax, () => game.GetRoleLevel(0), 3),
			(ChargeID.UnlockRole5, () => game.IsRoleUnlock(4) ? 1 : 0, 1) };
		// Products are credited in table order, so UpgradeRoleMax's gain of 3 is measured from the
		// level that UpgradeRole2_3 left. Each payment also logs its numeric id.
		foreach (var credit in credits)
		{
			int before = credit.read();
			game.OnPaymentSuccess(credit.id);
			Assert.Equal(credit.gain, credit.read() - before);
			Assert.Contains("Payment log: " + (int)credit.id, Log);
		}
		Assert.Contains("SDK pay: 大礼包 x1 for 6 (source 1)", Log);
		Assert.Contains("SDK pay: 600钻石 x1 for 30 (source 1)", Log);
		Assert.True(game.IsDoubleCoin);
		Assert.True(RowingControl.instance.playerFlags.IsDoubleCoin);
	}

	[Fact]
	public void DoubleCoinInARunResumesWhenUnpaidAndIsUsedWhenPaid()
	{
		Scenes.BuildGame();
		LTUIManager.instance.ShowPanel("GameRunPanel");
		Master.gameState = GameState.Running;
		game.PayBuyProp(PropType.DoubleCoin);
		Assert.Contains("Payment DoubleCoin: unpaid", Log);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.False(game.IsDoubleCoin);

		game.OnPaymentSuccess(ChargeID.DoubleCoin);
		// Paid during a run, double coin only sets the flag. It adds no coins and no prop.
		Assert.Equal(0, Coins + game.GetPropNum(PropType.DoubleCoin));
		Assert.True(game.IsDoubleCoin);
	}

	[Fact]
	public void WalletNeverGoesBelowZeroAndLastsAcrossStarts()
	{
		game.AddPlayerCurrency(CurrencyType.Coin, 300);
		// A cost above the balance is refused and leaves the balance unchanged.
		Assert.False(game.CostCurrency(CurrencyType.Coin, 500));
		Assert.Equal(300, Coins);
		Assert.True(game.CostCurrency(CurrencyType.Coin, 200));
		Assert.Equal(100, Coins);
		game.AddPropNum(PropType.Shield, 2);
		game.UseProp(PropType.Shield);
		Assert.Equal(1, game.GetPropNum(PropType.Shield));
		LTUIManager.instance.ShowPanel("RolesPanel");
		Frames(1);
		Assert.Equal("100", Panel("RolesPanel").GetComponent<UpdateUserCurrency>().labelCoin.text);

		// After the engine reset and menu rebuild, coins, shields and role 0's unlock are read
		// back from saved state.
		EngineHost.Reset(true);
		Scenes.BuildMenu();
		Assert.Equal(100, LTUIInterface.instance.GetPlayerCurrency(CurrencyType.Coin));
		Assert.Equal(1, LTUIInterface.instance.GetPropNum(PropType.Shield));
		Assert.True(LTUIInterface.instance.IsRoleUnlock(0));
	}
}
