/*
 * Connects UI panels to gameplay and saved data. It reads and changes the current run's coins and
 * score through RowingControl's PlayerFlags, keeps role levels, mute and double-coin flags in
 * PlayerPrefs, counts props, coins and diamonds through ItemManager, and loads the menu and game
 * scenes asynchronously. Most purchases try to pay from owned coins or diamonds first; if the
 * player has too little, they start a PaymentManager charge or show a buy-currency alert, and
 * record the pending action in buyCurrencyTarget. OnPaymentSuccess grants the charge's goods and
 * then calls OnBuyCurrencySuccess, which retries that pending action with the new balance.
 */
using UnityEngine;
using System.Collections;

public class LTUIInterface : MonoBehaviour
{
	public static LTUIInterface instance;
	private float score;
	private int coin;
	
	private int SelectRoleId;
	
	private PlayerFlags _playerFlags;
	
	private int health = 5;
	
	//进入菜单场景
	private int loadScene = 1;
	
	//加载游戏场景的异步操作对象
	private AsyncOperation async;
	
	//充值的金额
	private int[] chargeCash = new int[] {6, 2, 3, 12, 12, 2, 6, 12, 30, 2, 4, 6, 6};
	//充值的数量
	private int[] chargeNum = new int[] {1,1,1,1,1,1,1,1,1,1,1,1,1};
	//充值的物品名称
	private string[] propsName = new string[]{
		"解锁动感小新",
		"死亡复活（送10钻石）",
		"升级人物到3级",
		"一键满级",
		"永久双倍金币（送5万金币）",
		"20钻石",
		"70钻石",
		"180钻石",
		"600钻石",
		"10000金币",
		"30000金币",
		"60000金币",
		"大礼包"
	};
	
	void Awake() {
		// Each Awake overwrites the static reference, so the most recently awakened component is
		// the one every caller reaches through instance.
		instance = this;
	}
	
	/// <summary>
	/// The type argument is never read; this always returns the round's coin count through the
	/// PlayerFlags property.
	/// </summary>
	public int GetPlayerSingleRoundCurrency(CurrencyType type = CurrencyType.Coin)
	{
		return playerFlags.singleRoundCoin;
	}
	
	/// <summary>
	/// Reads the backing field directly rather than the singleRoundCoin property that
	/// GetPlayerSingleRoundCurrency uses.
	/// </summary>
	public int GetPlayerSingleRoundCurrencyWithoutEncode(CurrencyType type = CurrencyType.Coin)
	{
		return playerFlags._singleRoundCoin;
	}
	
	//跑动中增加的金币数
	public int GetPlayerSingleRoundCurrencyAdd(CurrencyType type = CurrencyType.Coin)
	{
		// The bonus is the difference between the scaled and the base count, e.g. 37 coins with a
		// 0.5 add gives 55 - 37 = 18.
		return GetPlayerSingleRoundCurrencyWithAdd(CurrencyType.Coin) - GetPlayerSingleRoundCurrency(CurrencyType.Coin);
	}

	//跑动中显示的临时金币数
	public int GetPlayerSingleRoundCurrencyWithAdd(CurrencyType type = CurrencyType.Coin)
	{
		// Scales the round's coins by one plus the role's bonus and rounds down, e.g. 37 * (1 +
		// 0.5) = 55.5 becomes 55.
		return Mathf.FloorToInt(playerFlags.singleRoundCoin * (1 + RoleManager.instance.PlayerSingleRoundCoinAdd ()));
	}
	
	/// <summary>
	/// Fetched from RowingControl on first use and cached afterwards, so RowingControl.instance
	/// must exist when the first coin call is made; a later RowingControl is not picked up while
	/// the cache is non-null.
	/// </summary>
	private PlayerFlags playerFlags {
		get {
			if(_playerFlags == null) {
				_playerFlags = RowingControl.instance.playerFlags;
			}
			return _playerFlags;
		}
	}
	
	public void AddPlayerSingleRoundCurrency(CurrencyType type = CurrencyType.Coin, int num = 1)
	{
		// With double coin set, each pickup of num adds twice as much, so picking up 1 coin adds
		// 2.
		if(playerFlags.isDoubleCoin) {
			playerFlags.singleRoundCoin += 2 * num;
		} else {
			playerFlags.singleRoundCoin += num;
		}
	}
	
	public float GetPlayerDistance () {
		// Derived only from time since the application started: after 12 seconds this returns 120.
		return Time.time * 10;
	}
	
	public int GetPlayerHealth () {
		// Health is the stored level of the selected role, so a role at level 3 starts with 3
		// health.
		return GetRoleLevel(GetSelectedRoleId ());
	}
	
	//被碰撞
	public void OnPlayerHurt (int health) {
		MusicManager.instance.PlayHurt();
		// Delivered by method name through SendMessage, so the GameRunPanel object needs a
		// component with an OnPlayerHurt(int) method.
		LTUIManager.instance.GetPanel("GameRunPanel").SendMessage("OnPlayerHurt", health);
	}
	
	public int GetPlayerMaxHealth (int roleId) {
		return GetRoleLevel(roleId);
	}
	
	public int GetPlayerDebris () {
		return ItemDropMgr.GetBoxCount();
	}
	
	public string GetPlayerRunTime () {
		return RowingControl.instance.GetPlayerRunTime();
	}
	
	public int GetPlayerRunDistance () {
		// Reads RowingControl directly instead of the cached playerFlags property, and truncates
		// the fractional distance.
		return Mathf.FloorToInt(RowingControl.instance.playerFlags.runDistance);
	}
	
	//非解密后得到的成绩
	public int GetPlayerRunScoreWithoutEncode () {
		return Mathf.FloorToInt(RowingControl.instance.playerFlags._runScore);
	}
	
	//解密后得到的成绩
	public int GetPlayerRunScore () {
		return Mathf.FloorToInt(RowingControl.instance.GetPlayerRunScore());
	}
	
	//跑动中增加了多少成绩
	public int GetPlayerRunScoreAdd()
	{
		// Gives only the role's score bonus, e.g. 200 base with a 0.25 add gives 250 - 200 = 50.
		return GetPlayerRunScoreWithAdd() - GetPlayerRunScore();
	}
	
	//跑动中得到的成绩
	public int GetPlayerRunScoreWithAdd () {
		// Same scaling as coins: floor(200 * 1.25) = 250.
		return Mathf.FloorToInt(RowingControl.instance.GetPlayerRunScore()  * (1 + RoleManager.instance.PlayerScoreAdd()));
	}
	
	
	
	
	public void UnlockRole (int roleId) {
		// A role counts as unlocked when item roleId + 100 has a positive quantity, so unlocking
		// role 2 adds one of item 102; IsRoleUnlock reads the same item.
		ItemManager.instance.AddItem(roleId + 100, 1);
		// Each panel is refreshed only when its UI singleton exists.
		if(ExchangePanelUI.instance != null) {
			LTUIManager.instance.GetPanel("ExchangePanel").SendMessage("SetData");
		}
		if(RolesUI.instance != null) {
			LTUIManager.instance.GetPanel("RolesPanel").SendMessage("Flush");
		}

	}
	
	//判断是否解锁根据id判断
	public bool IsRoleUnlock (int roleId) {
		return ItemManager.instance.GetItemById(roleId + 100).quantity > 0;
	}
	
	//角色的最大等级
	public int GetRoleMaxLevel () {
		return 5;
	}

	public int GetRoleLevel (int roleId) {
		// Roles that have never been upgraded read as level 1; the key is the text "RoleLevel"
		// followed by the id.
		return PlayerPrefs.GetInt("RoleLevel" + roleId, 1);
	}
	
	public void UpgradeMax (int roleId)
	{
		// Writes the maximum level directly, then rebuilds the boat and role model when a run is
		// in progress.
		PlayerPrefs.SetInt("RoleLevel" + roleId, GetRoleMaxLevel());
		if(RowingControl.instance != null) {
			RowingControl.instance.rowingBoatControl.shipControl.CreateBoatAndRole(true);
		}
	}
	
	public void UpgradeRole (int roleId) {
		// Adds one to the stored level without checking the maximum; PayUpgradeRole's switch
		// covers levels 1 to 4 only.
		PlayerPrefs.SetInt("RoleLevel" + roleId, GetRoleLevel(roleId) + 1);
		
		GameObject upgradePanel = LTUIManager.instance.GetPanel("UpgradePanel");
		if(upgradePanel != null && upgradePanel.activeSelf) {
			upgradePanel.SendMessage("Flush");
		}
		
		if(RowingControl.instance != null) {
			RowingControl.instance.rowingBoatControl.shipControl.CreateBoatAndRole(true);
		}
	}
	
	public int GetRolesNum () {
		return 5;
	}
	
	public GameObject[] GetRolesModel () {
		return LTUITest.instance.GetRolesModel ();
	}
	
	//根据id获取人物模型
	public GameObject GetRoleModelById (int id) {
		return LTUITest.instance.GetRoleModelById (id);
	}
	
	//人物2的模型
	public GameObject GetPlayer2Model ()
	{
		return LTUITest.instance.GetPlayer2Model();
	}

	//人物3的模型
	public GameObject GetPlayer3Model ()
	{
		return LTUITest.instance.GetPlayer3Model();
	}
	
	//人物最大等级的模型
	public GameObject GetMaxRoleModel () 
	{
		return LTUITest.instance.GetMaxRoleModel();
	}
	
	public GameObject GetBoatModelByLevel(int level)
	{
		return LTUITest.instance.GetBoatModelByLevel (level);
	}
		
	//冲浪前点击设置人物哪个被选择id
	public void SelectRole (int roleId) {
		SelectRoleId = roleId;
	}
	
	public int GetSelectedRoleId () {
		return SelectRoleId;
	}
	
	public int GetPropNum (PropType type) {
		// PropType values are cast straight to ItemManager item ids, as CurrencyType values are in
		// GetPlayerCurrency.
		return ItemManager.instance.GetItemById((int)type).quantity;
	}

	public void AddPropNum (PropType type, int num) {
		ItemManager.instance.AddItem((int)type, num);
	}
	
	public void UseProp (PropType type) {
		AddPropNum(type, -1);
	}

	public bool IsPorpActive (PropType type) {
		return true;
	}
	
	public float GetPropProgress (PropType type) {
		return 0.5f;
	}
	
	public int GetPlayerCurrency (CurrencyType type) {
		return ItemManager.instance.GetItemById((int)type).quantity;
	}

	public void AddPlayerCurrency (CurrencyType type, int num) {
		ItemManager.instance.AddItem((int)type, num);
	}
	
	//扣费
	public bool CostCurrency (CurrencyType type, int num) {
		// Succeeds and deducts only when the balance covers num; otherwise the balance stays
		// unchanged and false is returned. A cost of 0 always succeeds.
		if(GetPlayerCurrency(type) >= num) {
			AddPlayerCurrency(type, -num);
			return true;
		}
		return false;
	}
	
	//暂停游戏
	public void PauseGame () {
		// Forces a full garbage collection before marking the game paused; ResumeGame restores the
		// state and the music but leaves Time.timeScale as it is.
		System.GC.Collect();
		Master.gameState = GameState.Pause;
		MusicManager.instance.PauseBGM();
	}
	
	//开始游戏
	public void ResumeGame () {
		Master.gameState = GameState.Running;
		MusicManager.instance.PlayBGM();
	}
	
	//死亡后，点击复活钻石购买ui消失，游戏运行ui显示
	//游戏复活后，人回到起始区
	public void PlayerResurrection ()
	{
		// The resurrect panel is hidden and the run panel shown before RowingControl revives the
		// player.
		LTUIManager.instance.HidePanel("ResurrectPanel", false);
		LTUIManager.instance.ShowPanel ("GameRunPanel", 0);
		RowingControl.instance.Resurrection ();
	}
	
	//放弃死亡复活
	//消失死亡购买ui，显示游戏结束ui
	public void PlayerCancelSurrection ()
	{
		LTUIManager.instance.HidePanel("ResurrectPanel", false);
		LTUIManager.instance.ShowPanel ("GameOverPanel", 0);
		// Restores normal time scale for the game-over screen.
		Time.timeScale = 1;
	}
	
	//进入游戏场景
	public void GotoGameScene ()
	{
		DevieceLogManager.instance.sendStepLog(5);
		StartCoroutine(LoadGameScene());
	}
		
	//加载游戏场景
	IEnumerator LoadGameScene () {
		// Tells GetLevelLoadProgress to use the two-stage progress formula for the game scene.
		loadScene = 2;
        LTUIManager.instance.ShowPanel ("LoadGameScenePanel", 0);
        async = Application.LoadLevelAsync(2);
        yield return async;
    }
	
	//显示加载界面ui
	//加载菜单场景
	//跳转到菜单界面ui
	public void GotoMenuScene (OnMenuSceneLoaded _callBack = null)
	{
		// Range(0, 3) yields 0 to 2 for integers, so about one return in three picks a random
		// role; Range(1, 5) yields 1 to 4, so role 0 is never chosen here.
		if(UnityEngine.Random.Range(0, 3) == 1) {
			SelectRole(UnityEngine.Random.Range (1, GetRolesNum ()));
		}
		
		Time.timeScale = 1;
		// Stored in a field because the coroutine calls it only after the scene has finished
		// loading; passing null clears any earlier callback.
		callBack = _callBack;
		StartCoroutine(LoadMenuScene());
	}
	
	public delegate void OnMenuSceneLoaded();
    public OnMenuSceneLoaded callBack;
	IEnumerator LoadMenuScene () {
		loadScene = 1;
		LTUIManager.instance.ShowPanel ("LoadGameScenePanel", 0);
		async = Application.LoadLevelAsync(1);
		yield return async;
		// These steps run after the scene load has finished: hide the loading panel, start menu
		// music, reset the game state, then invoke the callback.
		LTUIManager.instance.HidePanel("LoadGameScenePanel", false);
		MusicManager.instance.PlayMenuBGM();
		Master.gameState = GameState.None;
		if(callBack != null) {
			callBack();
		}
	}
	
	//获取加载进度
	public float GetLevelLoadProgress () {
		// The menu load reports raw async progress. The game scene maps scene loading to 0–0.6 and
		// asset loading to 0.6–1.0, e.g. 50% of assets loaded reports 0.6 + 0.5 * 0.4 = 0.8.
		if(loadScene == 1) {
			return async.progress;
		} else {
			if(AssetManager.instance != null) {
				return 0.6f + AssetManager.instance.loadedAssetPercent * 0.4f;
			} else {
				return async.progress * 0.6f;
			}
		}
	}
	
	//获取帮助界面信息
	public string GetAboutInfo () {
		return "";
	}
	
	public bool IsMute
	{
		set{
			Debug.Log("set:" + value.ToString());
			// Stored as 1 for true and 0 for false; a missing key reads as not muted.
			PlayerPrefs.SetInt("IsMute", value ? 1 : 0);
		}
		get
		{
			Debug.Log("get:" + (PlayerPrefs.GetInt("IsMute", 0) == 1));
			return PlayerPrefs.GetInt("IsMute", 0) == 1;
		}
	}
	
	public bool IsDoubleCoin
	{
		set
		{
			PlayerPrefs.SetInt("isDoubleCoin", value ? 1 : 0);
			// Saved immediately, so the permanent double-coin flag is written to disk as soon as
			// it is set.
			PlayerPrefs.Save();
		}
		get
		{
			return PlayerPrefs.GetInt("isDoubleCoin", 0) == 1;
		}
	}
	
	/// <summary>
	/// Records what to retry once bought currency arrives; OnBuyCurrencySuccess switches on this
	/// value.
	/// </summary>
	public enum BuyCurrencyTarget {
		None = 0,				//无
		RideShark,				//点击鲨鱼冲刺
		UseMagnet,				//使用磁铁
		UseShield,				//使用护盾
		UnlockRole1,			//解锁动感小新
		UnlockRole2,			//解锁好学生小新
		UnlockRole3,			//解锁呱呱小新
		UnlockRole4,			//未启用
		UpgradeRole,			//升级角色3级
		DoubleCoinInGameRun,	//游戏跑动中双倍金币
		BuyRideSharkInStore,	//在商店购买鲨鱼冲刺
		BuyMagnetInStore,		//在商店购买磁铁
		BuyShieldInStore,		//在商店购买护盾
	}
	
	public BuyCurrencyTarget buyCurrencyTarget;
	
	public int payRoleId = 0;
	
	/// <summary>
	/// Role 0 has no cost. Roles 1 and 2 accept an item (54 or 55) or diamonds. Role 3 costs coins.
	/// Role 4 always goes through a paid charge and is unlocked in OnPaymentSuccess.
	/// </summary>
	public void PayUnlockRole (int roleId)
	{
		switch (roleId) {
		case 0:
			
			break;
		case 1:
			// The item count is checked and spent first, so diamonds are used only when the item
			// balance is short.
			if (ItemManager.instance.GetItemById (54).quantity >= 50) {
				UnlockRole (1);
				ItemManager.instance.AddItem (54, -50);
			} else if (CostCurrency (CurrencyType.Diamond, 30)) {
				UnlockRole (1);
				AldeniaManager.instance.logSender.sendCurrencyCostLog(101);
				SDKManager.instance.sdkInstance.buy("解锁冲浪小新", 1, "钻石", 30);
			} else {
				// Whether a confirmation alert is shown or the charge starts directly depends on
				// the payment confirmation flag.
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyDiamondUI.type = 1;
					LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Diamond70);
				}
				// After the bought diamonds are added, OnBuyCurrencySuccess calls PayUnlockRole(1)
				// again; e.g. 10 owned + 70 bought = 80, which covers the 30-diamond price.
				buyCurrencyTarget = BuyCurrencyTarget.UnlockRole1;
			}
			break;
		case 2:
			if (ItemManager.instance.GetItemById (55).quantity >= 80) {
				UnlockRole (2);
				ItemManager.instance.AddItem (55, -80);
			} else if (CostCurrency (CurrencyType.Diamond, 60)) {
				AldeniaManager.instance.logSender.sendCurrencyCostLog(102);
				UnlockRole (2);
				SDKManager.instance.sdkInstance.buy("解锁好学生小新", 1, "钻石", 60);
			} else {
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyDiamondUI.type = 1;
					LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Diamond70);
				}
				buyCurrencyTarget = BuyCurrencyTarget.UnlockRole2;
			}
			break;
		case 3:
			// Role 3 costs 50000 coins; if coins are short, the fallback is the 60000-coin charge.
			if (CostCurrency (CurrencyType.Coin, 50000)) {
				AldeniaManager.instance.logSender.sendCurrencyCostLog(103);
				UnlockRole (3);
				SDKManager.instance.sdkInstance.buy("解锁呱呱小新", 1, "金币", 50000);
			} else {
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyCoinUI.type = 1;
					LTUIManager.instance.ShowPanel ("BuyCoinAlertView", 0);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Gold60000);
				}
				buyCurrencyTarget = BuyCurrencyTarget.UnlockRole3;
			}
			break;
		case 4:
			PaymentManager.instance.StartPayment (ChargeID.UnlockRole5);
			break;
		}
	}
	
	//升级人物，点击后开始计费升级
	private int upgradeRoleId;
	/// <summary>
	/// Saves the role in upgradeRoleId so that payment callbacks and retries upgrade the same role.
	/// The price depends on the current level: 1 costs coins, 2 is a paid charge, 3 and 4 cost
	/// diamonds. Level 5 or any other level does nothing.
	/// </summary>
	public void PayUpgradeRole (int roleId)
	{
		upgradeRoleId = roleId;
		int roleLevel = GetRoleLevel (roleId);
		switch (roleLevel) {
		case 1:
			//扣1000金币，升到2级
			if (CostCurrency (CurrencyType.Coin, 1000)) {
				// The cost-log code combines role and target level, e.g. roleId 1 upgrading to
				// level 2 logs 900 + 20 + 2 = 922.
				AldeniaManager.instance.logSender.sendCurrencyCostLog(900 + (roleId + 1)*10 + 2);
				UpgradeRole (roleId);
				SDKManager.instance.sdkInstance.buy("升级角色" + (roleId + 1) + "到2级", 1, "金币", 1000);
			} else {
				
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyCoinUI.type = 0;
					LTUIManager.instance.ShowPanel ("BuyCoinAlertView", 2000);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Gold10000);
				}
				buyCurrencyTarget = BuyCurrencyTarget.UpgradeRole;
			}
			break;
		case 2:
			//从2级到3级
			PaymentManager.instance.StartPayment (ChargeID.UpgradeRole2_3);
			break;
		case 3:
			//扣60钻石，升到4级
			if (CostCurrency (CurrencyType.Diamond, 60)) {
				AldeniaManager.instance.logSender.sendCurrencyCostLog(900 + (roleId + 1)*10 + 4);
				UpgradeRole (roleId);
				SDKManager.instance.sdkInstance.buy("升级角色" + (roleId + 1) + "到4级", 1, "钻石", 60);
			} else {
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyDiamondUI.type = 1;
					LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 2000);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Diamond70);
				}
				buyCurrencyTarget = BuyCurrencyTarget.UpgradeRole;
			}
			break;
		case 4:
			//扣120钻石，升到5级
			if (CostCurrency (CurrencyType.Diamond, 120)) {
				AldeniaManager.instance.logSender.sendCurrencyCostLog(900 + (roleId + 1)*10 + 5);
				UpgradeRole (roleId);
				SDKManager.instance.sdkInstance.buy("升级角色" + (roleId + 1) + "到5级", 1, "钻石", 120);
			} else {
				if (AldeniaManager.instance.aldeniaSDK.needPaymentConfirm) {
					BuyDiamondUI.type = 2;
					LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 2000);
				} else {
					PaymentManager.instance.StartPayment (ChargeID.Diamond180);
				}
				buyCurrencyTarget = BuyCurrencyTarget.UpgradeRole;
			}
			break;
		}
	}
	
	public void PayMaxLevelUpgradeRold (int roleId)
	{
		// The role id is kept so that OnPaymentSuccess's UpgradeRoleMax case knows which role to
		// raise.
		upgradeRoleId = roleId;
		PaymentManager.instance.StartPayment (ChargeID.UpgradeRoleMax);
	}
	
	public void PayPlayerResurrection ()
	{
		//扣10钻
		if (CostCurrency (CurrencyType.Diamond, 10)) {
			AldeniaManager.instance.logSender.sendCurrencyCostLog(800);
			PlayerResurrection ();
			SDKManager.instance.sdkInstance.buy("死亡复活", 1, "钻石", 10);
		} else {
			// On success, OnPaymentSuccess revives the player and also adds 10 diamonds.
			PaymentManager.instance.StartPayment (ChargeID.Resurrection);
		}
	}
	
	//正常支付
	public void PayBuyProp (PropType type)
	{
		//游戏中点击道具购买，现在默认是购买4个，鲨鱼冲刺购买2个
		if (type == PropType.StartRideShark) {
			//20钻，2个
			if (CostCurrency (CurrencyType.Diamond, 20)) {
				// Called through the static instance, which is normally this same component.
				instance.AddPropNum (PropType.StartRideShark, 2);
				GameObject gameRunPanel = LTUIManager.instance.GetPanel("GameRunPanel");
				if(gameRunPanel != null && gameRunPanel.activeSelf) {
					gameRunPanel.SendMessage ("UseProp", type);
				}
				SDKManager.instance.sdkInstance.buy("鲨鱼冲刺", 2, "钻石", 20);
				AldeniaManager.instance.logSender.sendCurrencyCostLog(3);
			} else {
				// The current state is saved before pausing, so the diamond-charge success cases
				// can restore it.
				Master.preGameState = Master.gameState;
				Master.gameState = GameState.Pause;
				Debug.Log(Master.preGameState);
				BuyDiamondUI.type = 3;
				LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				buyCurrencyTarget = BuyCurrencyTarget.RideShark;
			}
		} else if (type == PropType.DoubleCoin) {
			//正常支付
			Master.preGameState = Master.gameState;
			// Unlike the other branches, double coin never spends owned currency here; it always
			// starts its charge.
			Master.gameState = GameState.Pause;
			buyCurrencyTarget = BuyCurrencyTarget.DoubleCoinInGameRun;
			PaymentManager.instance.StartPayment (ChargeID.DoubleCoin);
		} else {
			if (CostCurrency (CurrencyType.Diamond, 20)) {
				// A successful 20-diamond purchase gives 4 of any non-shark prop. If the game run
				// panel is open, it is then told to use that prop.
				instance.AddPropNum (type, 4);
				
				GameObject gameRunPanel = LTUIManager.instance.GetPanel("GameRunPanel");
				if(gameRunPanel != null && gameRunPanel.activeSelf) {
					gameRunPanel.SendMessage ("UseProp", type);
				}
				
				SDKManager.instance.sdkInstance.buy(ItemManager.instance.GetItemById((int)type).itemName, 4, "钻石", 20);
				AldeniaManager.instance.logSender.sendCurrencyCostLog((int)type);
			} else {
				Master.preGameState = Master.gameState;
				Master.gameState = GameState.Pause;
				Debug.Log(Master.preGameState);
				// For prop types other than Magnet and Shield, the alert type and
				// buyCurrencyTarget keep their earlier values.
				if (type == PropType.Magnet) {
					BuyDiamondUI.type = 4;
				} else if (type == PropType.Shield) {
					BuyDiamondUI.type = 5;
				}
				LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				if (type == PropType.Magnet) {
					buyCurrencyTarget = BuyCurrencyTarget.UseMagnet;
				} else if (type == PropType.Shield) {
					buyCurrencyTarget = BuyCurrencyTarget.UseShield;
				}
			}

		}
	}
	
	/// <summary>
	/// Same prices as PayBuyProp, but the props are only added with a tip; none is used
	/// immediately, and the retry targets call this method again.
	/// </summary>
	public void PayBuyPropInStore (PropType type)
	{
		//游戏中点击道具购买，现在默认是购买4个，鲨鱼冲刺购买2个
		switch (type) {
		case PropType.Magnet:
			if (CostCurrency (CurrencyType.Diamond, 20)) {
				instance.AddPropNum (PropType.Magnet, 4);
				LTUIManager.instance.showAlertTip("获得4个吸铁石");
				SDKManager.instance.sdkInstance.buy("吸铁石", 4, "钻石", 20);
				AldeniaManager.instance.logSender.sendCurrencyCostLog(1);
			} else {
				Master.preGameState = Master.gameState;
				Master.gameState = GameState.Pause;
				BuyDiamondUI.type = 4;
				LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				buyCurrencyTarget = BuyCurrencyTarget.BuyMagnetInStore;
			}
			
			break;
		case PropType.Shield:
			if (CostCurrency (CurrencyType.Diamond, 20)) {
				instance.AddPropNum (PropType.Shield, 4);
				LTUIManager.instance.showAlertTip("获得4个护盾");
				AldeniaManager.instance.logSender.sendCurrencyCostLog(2);
				SDKManager.instance.sdkInstance.buy("护盾", 4, "钻石", 20);
			} else {
				Master.preGameState = Master.gameState;
				Master.gameState = GameState.Pause;
				BuyDiamondUI.type = 5;
				LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				buyCurrencyTarget = BuyCurrencyTarget.BuyShieldInStore;
			}
			break;
		case PropType.StartRideShark:
			if (CostCurrency (CurrencyType.Diamond, 20)) {
				instance.AddPropNum (PropType.StartRideShark, 2);
				LTUIManager.instance.showAlertTip("获得2个鲨鱼冲刺");
				AldeniaManager.instance.logSender.sendCurrencyCostLog(3);
				SDKManager.instance.sdkInstance.buy("鲨鱼冲刺", 2, "钻石", 20);
			} else {
				Master.preGameState = Master.gameState;
				Master.gameState = GameState.Pause;
				BuyDiamondUI.type = 3;
				LTUIManager.instance.ShowPanel ("BuyDiamondAlertView", 0);
				buyCurrencyTarget = BuyCurrencyTarget.BuyRideSharkInStore;
			}
			break;

		}
	}
	
	//商店买钻石
	public void PayBuyStoreGoods(ChargeID chargeId) {
		// Clears any pending target so that buying currency in the store does not trigger an older
		// retry.
		buyCurrencyTarget = BuyCurrencyTarget.None;
		PaymentManager.instance.StartPayment (chargeId);
	}
	
	public void OnPaymentFailed(ChargeID chargeId) {
		// Only a failed double-coin charge is handled; it unpauses the game if the game is still
		// paused.
		switch (chargeId) {
		case ChargeID.DoubleCoin:
			if(Master.gameState == GameState.Pause) {
				Master.gameState = GameState.Running;
			}
			break;
		}
	}
	
	/// <summary>
	/// Grants the goods of a successful charge, then always logs the payment and reports it to the
	/// SDK, whichever case matched.
	/// </summary>
	public void OnPaymentSuccess (ChargeID chargeId)
	{
		//支付ui消失，物品界面升级ui显示
		//升级角色，该角色+1
		switch (chargeId) {
		case ChargeID.UpgradeRole2_3:
			// Uses the role saved by PayUpgradeRole or PayMaxLevelUpgradeRold, so one of them must
			// have run before the charge.
			UpgradeRole (upgradeRoleId);
			LTUIManager.instance.GetPanel ("UpgradePanel").SendMessage ("Flush");
			break;
		case ChargeID.UpgradeRoleMax:
			UpgradeMax (upgradeRoleId);
			LTUIManager.instance.GetPanel ("UpgradePanel").SendMessage ("Flush");
			
			GameObject _oneKeyFullLevelPanel = LTUIManager.instance.GetPanel ("OneKeyFullLevelPanel");
			if (_oneKeyFullLevelPanel != null && _oneKeyFullLevelPanel.activeSelf) {
				LTUIManager.instance.HidePanel ("OneKeyFullLevelPanel", false);
			}
			break;
		case ChargeID.UnlockRole5:
			UnlockRole (4);
			break;
		case ChargeID.Resurrection:
			PlayerResurrection ();
			// The 10 diamonds added here are on top of the revive itself.
			AddPlayerCurrency (CurrencyType.Diamond, 10);
			break;
		case ChargeID.DoubleCoin:
			//双倍金币
			Master.gameState = Master.preGameState;
			// Sets both the saved permanent flag and, during a run, the live flag on PlayerFlags.
			instance.IsDoubleCoin = true;//永久双倍金币
			if(RowingControl.instance != null && playerFlags != null) {
				playerFlags.IsDoubleCoin = true;//跑动中的双倍金币
			}
			// Bought in the store: only the animation plays. Otherwise 50000 coins are added, and
			// with the DoubleCoinInGameRun target OnBuyCurrencySuccess removes them again, so the
			// in-run path ends with no coin change and the double-coin prop used.
			GameObject storePanel = LTUIManager.instance.GetPanel ("StorePanel");
			if (storePanel != null && storePanel.activeSelf) {
				storePanel.GetComponent<StoreUI> ().ShowCoinAnim ();
			} else {
				//在游戏里跑步时，点击道具购买双倍金币
				//正常支付50000金币
				AddPlayerCurrency(CurrencyType.Coin, 50000);
				// Runs the pending retry with the newly granted currency.
				OnBuyCurrencySuccess ();
				LTUIManager.instance.HidePanel ("BuyCoinAlertView", false);
			}
			break;
		case ChargeID.Diamond20:
			// In this case the game state is restored before the diamonds are added; the 70 and
			// 180 cases restore it after the retry.
			Master.gameState = Master.preGameState;
			AddPlayerCurrency (CurrencyType.Diamond, 20);
			LTUIManager.instance.HidePanel("BuyDiamondAlertView", false);

			OnBuyCurrencySuccess ();

			break;
		case ChargeID.Diamond70:
			AddPlayerCurrency (CurrencyType.Diamond, 70);
			LTUIManager.instance.HidePanel("BuyDiamondAlertView", false);
			OnBuyCurrencySuccess ();
			Master.gameState = Master.preGameState;
			break;
		case ChargeID.Diamond180:
			AddPlayerCurrency (CurrencyType.Diamond, 180);
			LTUIManager.instance.HidePanel("BuyDiamondAlertView", false);
			OnBuyCurrencySuccess ();
			Master.gameState = Master.preGameState;
			break;
		case ChargeID.Diamond600:
			// The 600-diamond and 30000-coin cases add the currency only: no alert is hidden and
			// no retry runs.
			AddPlayerCurrency (CurrencyType.Diamond, 600);

			break;
		case ChargeID.Gold10000:
			AddPlayerCurrency (CurrencyType.Coin, 10000);
			LTUIManager.instance.HidePanel("BuyCoinAlertView", false);
			OnBuyCurrencySuccess ();

			break;
		case ChargeID.Gold30000:
			AddPlayerCurrency (CurrencyType.Coin, 30000);
			break;
		case ChargeID.Gold60000:
			AddPlayerCurrency (CurrencyType.Coin, 60000);
			LTUIManager.instance.HidePanel("BuyCoinAlertView", false);
			OnBuyCurrencySuccess ();
			break;
		case ChargeID.GiftBox:
			// The gift box adds 5 of each of the three props and 20 diamonds in one charge.
			LTUIManager.instance.showAlertTip("获得护盾x5 \n吸铁石x5 \n鲨鱼冲刺x5 \n钻石x20");
			AddPropNum(PropType.Shield, 5);
			AddPropNum(PropType.Magnet, 5);
			AddPropNum(PropType.StartRideShark, 5);
			AddPlayerCurrency(CurrencyType.Diamond, 20);
			break;
		}
		
		AldeniaManager.instance.logSender.sendPaymentLog((int)chargeId);
		// The three arrays are indexed by the charge id minus one, so they must follow ChargeID's
		// order; a charge whose value is 1 reports chargeCash[0] = 6, chargeNum[0] = 1 and the
		// first name.
		SDKManager.instance.sdkInstance.pay(chargeCash[(int)chargeId - 1], chargeNum[(int)chargeId - 1], propsName[(int)chargeId - 1], 1);
	}
	
	//支付
	public void OnBuyCurrencySuccess()
	{
		// Each pending target either tells the run panel to use a prop, or calls the original
		// purchase method again so that it now pays from the larger balance.
		switch(buyCurrencyTarget) {
		case BuyCurrencyTarget.RideShark:
			LTUIManager.instance.GetPanel ("GameRunPanel").SendMessage ("UseProp", PropType.StartRideShark);
			break;
		case BuyCurrencyTarget.UseMagnet:
			LTUIManager.instance.GetPanel ("GameRunPanel").SendMessage ("UseProp", PropType.Magnet);
			break;
		case BuyCurrencyTarget.UseShield:
			LTUIManager.instance.GetPanel ("GameRunPanel").SendMessage ("UseProp", PropType.Shield);
			break;
		case BuyCurrencyTarget.UnlockRole1:
			PayUnlockRole (1);
			break;
		case BuyCurrencyTarget.UnlockRole2:
			PayUnlockRole (2);
			break;
		case BuyCurrencyTarget.UnlockRole3:
			PayUnlockRole (3);
			break;
		case BuyCurrencyTarget.UpgradeRole:
			PayUpgradeRole (upgradeRoleId);
			break;
		case BuyCurrencyTarget.DoubleCoinInGameRun:
			// Removes the 50000 coins that OnPaymentSuccess's double-coin case added just before
			// calling this method.
			AddPlayerCurrency(CurrencyType.Coin, -50000);
			LTUIManager.instance.GetPanel ("GameRunPanel").SendMessage ("UseProp", PropType.DoubleCoin);
			Debug.Log("BuyCurrencyTarget DoubleCoinInGameRun ");
			break;
		case BuyCurrencyTarget.BuyMagnetInStore:
			PayBuyPropInStore (PropType.Magnet);
			break;
		case BuyCurrencyTarget.BuyShieldInStore:
			PayBuyPropInStore (PropType.Shield);
			break;
		case BuyCurrencyTarget.BuyRideSharkInStore:
			PayBuyPropInStore (PropType.StartRideShark);
			break;
		}
	}
}
