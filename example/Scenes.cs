/*
 * Builds the menu and game scenes in code by adding each component and then filling its fields
 * from helper results. Inactive makes hidden objects, and Panel grows a hidden panel's child tree
 * from a layout string. Find and Label look children up by path, while Model, Role, Clips and
 * Sound make placeholder models, animations and one-second clips. Most objects are created hidden,
 * so under Unity's rules their components' Awake and OnEnable wait until the object is switched
 * on, by which time the fields are set. The last steps of each builder switch on the objects that
 * drive the scene, after everything else exists.
 */
using UnityEngine;

// The objects that the game's scene files would hold, built in code with blank placeholder art: the menu
// scene (managers, model prefabs, the UI root with its panels, the start scene's boat and camera) and the
// game scene's run objects. Unity loads these from its scene files; here the start and the tests build them.
public static class Scenes
{
	public static void BuildMenu()
	{
		// This object is active from the start, so each manager wakes as it is added, before any
		// panel or model exists; MusicManager's clips are filled in only after its Awake.
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<LTUIInterface>();
		managers.AddComponent<ItemManager>();
		managers.AddComponent<SDKManager>();
		managers.AddComponent<PaymentManager>();
		managers.AddComponent<AldeniaManager>();
		managers.AddComponent<DevieceLogManager>();
		managers.AddComponent<RankManager>();
		MusicManager music = managers.AddComponent<MusicManager>();
		music.bgmSource = managers.AddComponent<AudioSource>();
		// Effects get a separate source, so stopping or pausing the music source leaves them
		// alone.
		music.soundSource = new GameObject("Sounds").AddComponent<AudioSource>();
		music.menuBGM = Sound("menu");
		music.gameBGM = Sound("game");
		music.hurtClip = Sound("hurt");
		music.coinClip = Sound("coin");
		music.upgradeClip = Sound("upgrade");
		music.upgradeMaxClip = Sound("upgradeMax");
		music.roleSounds = new AudioClip[5];
		// Five voices, role0 to role4, matching the indices that MusicManager.PlayerRoleSound
		// reads.
		for (int i = 0; i < 5; i++) music.roleSounds[i] = Sound("role" + i);

		// Models sit under this hidden root, so even after Model switches each one on, it stays
		// inactive in the hierarchy.
		Transform prefabs = Inactive("Prefabs", null).transform;
		LTUITest models = managers.AddComponent<LTUITest>();
		models.roleModels = new GameObject[5];
		for (int i = 0; i < 5; i++) models.roleModels[i] = Role("Role" + i, prefabs);
		models.maxRoleModel = Role("MaxRole", prefabs);
		models.player2Model = Model("Xiaobai", prefabs, new[] { "Idle_01" });
		models.player3Model = Model("Monkey", prefabs, new[] { "Idle_01" });
		models.boatModels = new GameObject[5];
		// Boats are named Boat1 to Boat5 for indices 0 to 4, each with a row clip and three empty
		// seats, pos1 to pos3.
		for (int i = 0; i < 5; i++) models.boatModels[i] = Model("Boat" + (i + 1), prefabs, new[] { "row" }, "pos1", "pos2", "pos3");

		Transform root = new GameObject("UIRoot").AddComponent<LTUIManager>().transform;
		// These two panels get no children or components.
		foreach (string name in new[] { "MainPanel", "GameOverPanel" }) Inactive(name, root);
		// C# evaluates the assignment's left side first, so the panel and its LoadGameSceneUI
		// exist before Find looks the panel up again from the root.
		Panel(root, "LoadGameScenePanel", "progress: UILabel").AddComponent<LoadGameSceneUI>().progressLabel = Label(Find(root.gameObject, "LoadGameScenePanel"), "progress");
		Inactive("LockRoleAlertView", root).AddComponent<LockRoleUI>();
		Panel(root, "AlertTip", "text: UILabel");

		// Paths that share a prefix, such as Hearts/1 to Hearts/5, reuse one Hearts child; buy and
		// upgrade end with an empty type list and get no components.
		GameObject roles = Panel(root, "RolesPanel", "Hearts/1, Hearts/2, Hearts/3, Hearts/4, Hearts/5, nodes/1, nodes/2, nodes/3, nodes/4, nodes/5, payInfo/Info1/icon, payInfo/Info2/icon: UISprite;"
			+ "upgradeNum/num, level, name, skill, desc, prop, jinbi, coin, diamond, payInfo/Info1/price, payInfo/Info2/price: UILabel; buy, upgrade:");
		RolesUI rolesUI = roles.AddComponent<RolesUI>();
		rolesUI.nodes = Find(roles, "nodes");
		rolesUI.Hearts = Find(roles, "Hearts").transform;
		rolesUI.buyButton = Find(roles, "buy");
		rolesUI.upgradeButton = Find(roles, "upgrade");
		rolesUI.upgradeNum = Find(roles, "upgradeNum");
		rolesUI.curLevelLabel = Label(roles, "level");
		rolesUI.nameLabel = Label(roles, "name");
		rolesUI.skillLabel = Label(roles, "skill");
		rolesUI.descObject = Find(roles, "desc");
		rolesUI.propLabel = Label(roles, "prop");
		rolesUI.jinbiLabel = Label(roles, "jinbi");
		rolesUI.totalCoinLabel = Label(roles, "coin");
		rolesUI.totalDiamondLabel = Label(roles, "diamond");
		rolesUI.payInfoObj = Find(roles, "payInfo");
		// The currency updater writes to the same two labels that RolesUI shows the totals in.
		UpdateUserCurrency currency = roles.AddComponent<UpdateUserCurrency>();
		currency.labelCoin = rolesUI.totalCoinLabel;
		currency.labelDiamond = rolesUI.totalDiamondLabel;

		// The first entry splits into the path Drag and the types UIPanel and SpringPanel;
		// Drag/Grid then finds that Drag and adds a bare Grid under it.
		GameObject store = Panel(root, "StorePanel", "Drag: UIPanel, SpringPanel; DoubleCoin: UIPanel; DoubleCoin/coin: UISprite; Drag/Grid, up, gold:");
		StoreUI storeUI = store.AddComponent<StoreUI>();
		storeUI.DragPanel = Find(store, "Drag").transform;
		storeUI.parentTransform = Find(store, "Drag/Grid").transform;
		storeUI.upPos = Find(store, "up").transform;
		storeUI.doubleCoinObj = Find(store, "DoubleCoin");
		storeUI.coinObj = Find(store, "DoubleCoin/coin").GetComponent<UISprite>();
		storeUI.goldIcon = Find(store, "gold");
		storeUI.aniCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		GameObject upgrade = Panel(root, "UpgradePanel", "level: UILabel");
		upgrade.AddComponent<UpgradeUI>().levelLabel = Label(upgrade, "level");
		// Left/Boat makes an empty Left with an empty Boat child; only Left is handed to
		// UpgradeMaxUI.
		GameObject max = Panel(root, "OneKeyFullLevelPanel", "coinAttr, propAttr: UILabel; Left/Boat:");
		UpgradeMaxUI maxUI = max.AddComponent<UpgradeMaxUI>();
		maxUI.LeftArea = Find(max, "Left").transform;
		maxUI.maxCoinAttrLabel = Label(max, "coinAttr");
		maxUI.maxPropAttrLabel = Label(max, "propAttr");
		Inactive("BuyDiamondAlertView", root).AddComponent<BuyDiamondUI>();
		Inactive("BuyCoinAlertView", root).AddComponent<BuyCoinUI>();

		GameObject run = Panel(root, "GameRunPanel", "health, box, bingGan: UILabel; box, bingGan: Animation");
		GameRunUI runUI = run.AddComponent<GameRunUI>();
		runUI.healthLabel = Label(run, "health");
		runUI.boxLabel = Label(run, "box");
		runUI.bingGanLabel = Label(run, "bingGan");
		runUI.boxAni = Clips(Find(run, "box"), "box");
		runUI.bingGanAni = Clips(Find(run, "bingGan"), "bingGan");

		GameObject revive = Panel(root, "ResurrectPanel", "detail, tip, score, upgradeNum/num: UILabel; xiaoxin: TweenPosition; mask, upgrade, resurrect, close:");
		ResurrectUI reviveUI = revive.AddComponent<ResurrectUI>();
		reviveUI.detailLabel = Label(revive, "detail");
		reviveUI.tipLabel = Label(revive, "tip");
		reviveUI.scoreLabel = Label(revive, "score");
		reviveUI.upgradeNumObj = Find(revive, "upgradeNum");
		reviveUI.upgradeMask = Find(revive, "mask");
		reviveUI.upgradeGroup = Find(revive, "upgrade");
		reviveUI.resurrentGroup = Find(revive, "resurrect");
		reviveUI.closeGroup = Find(revive, "close");
		reviveUI.xiaoxinAni = Find(revive, "xiaoxin").GetComponent<TweenPosition>();
		reviveUI.scoreAudio = Sound("score");
		reviveUI.aniCurve = storeUI.aniCurve;

		// As with the loading panel, the left side is evaluated first, so the panel exists before
		// the label lookup.
		Panel(root, "UpdateNicknamePanel", "input: UILabel").AddComponent<UpdateNicknameUI>().inputText = Label(Find(root.gameObject, "UpdateNicknamePanel"), "input");
		Panel(root, "RankPanel", "nickname: UILabel").AddComponent<RankUI>().nicknameLabel = Label(Find(root.gameObject, "RankPanel"), "nickname");

		GameObject reward = Panel(root, "SevenDayReward", "1/ribbon, 2/ribbon, 3/ribbon, 4/ribbon, 5/ribbon, 6/ribbon, 7/ribbon: UISprite");
		SevenDayRewardUI rewardUI = reward.AddComponent<SevenDayRewardUI>();
		rewardUI.items = new GameObject[7];
		// Items are the children 1 to 7 for indices 0 to 6; the layout gives each a ribbon sprite,
		// and here each gets a hidden arrow child.
		for (int i = 0; i < 7; i++)
		{
			rewardUI.items[i] = Find(reward, (i + 1).ToString());
			Inactive("arrow", rewardUI.items[i].transform);
		}

		// Start is filled in while hidden and activated at the end, so StartSceneCtrl wakes with
		// its camera and boat place set and after all panels exist.
		GameObject start = Inactive("Start", null);
		StartSceneCtrl ctrl = start.AddComponent<StartSceneCtrl>();
		ctrl.sceneCamera = new GameObject("Camera");
		Clips(ctrl.sceneCamera, "cameraZoomIn", "cameraZoomOut");
		ctrl.Boat = new GameObject("BoatPlace").transform;
		start.SetActive(true);
		// The reward panel is the only panel switched on here; the others stay hidden.
		reward.SetActive(true);
	}

	// The run's objects of the game scene, which GotoGameScene loads.
	public static void BuildGame()
	{
		// The controller stays hidden while its components are added and linked.
		GameObject control = Inactive("RowingControl", null);
		control.AddComponent<RoleManager>();
		control.AddComponent<AssetManager>().assetPaths = new[] { "Data/roles", "UI/StoreItem" };
		RowingControl rowing = control.AddComponent<RowingControl>();
		rowing.rowingBoatControl = control.AddComponent<RowingBoatControl>();
		rowing.rowingBoatControl.shipControl = control.AddComponent<ShipControl>();
		GameObject ship = Inactive("Ship", null);
		// The ship reuses StartSceneCtrl as its boat builder, with the ship's own transform as the
		// boat place.
		rowing.rowingBoatControl.shipControl.boatBuilder = ship.AddComponent<StartSceneCtrl>();
		rowing.rowingBoatControl.shipControl.boatBuilder.Boat = ship.transform;
		rowing.cgAnimation = new GameObject("CG").AddComponent<CGAnimation>();
		// The CG object is active, so the intro clip starts at once.
		Clips(rowing.cgAnimation.gameObject, "intro").Play("intro");
		control.SetActive(true);
		ship.SetActive(true);
	}

	/// <summary>
	/// A named placeholder clip, one second long.
	/// </summary>
	static AudioClip Sound(string name)
	{
		return new AudioClip { name = name, length = 1 };
	}

	static GameObject Inactive(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// The object is deactivated before parenting, so its own flag keeps it hidden whatever its
		// parent's state; a null parent leaves it at the top level.
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static GameObject Find(GameObject panel, string path)
	{
		// Throws a NullReferenceException when no child matches the path, because Transform.Find
		// then returns null.
		return panel.transform.Find(path).gameObject;
	}

	static UILabel Label(GameObject panel, string path)
	{
		// Gives null when the child has no UILabel, and throws when the path matches no child.
		return panel.transform.Find(path).GetComponent<UILabel>();
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each clip is registered under its own name, so Play with that name finds it.
		foreach (string name in names) animation.AddClip(new AnimationClip { name = name, length = 1 }, name);
		return animation;
	}

	// A hidden panel under the UI root; layout is "path, path: Type, Type; ..." as in a Resources prefab.
	static GameObject Panel(Transform root, string name, string layout)
	{
		GameObject panel = Inactive(name, root);
		foreach (string entry in layout.Split(';'))
		{
			// Every entry needs a colon, or parts[1] does not exist and indexing throws; a
			// trailing colon means no components.
			string[] parts = entry.Split(':');
			foreach (string path in parts[0].Split(','))
			{
				Transform t = panel.transform;
				foreach (string step in path.Trim().Split('/'))
				{
					// An existing child is reused and a missing one is created; each step is
					// switched on, so only the panel itself stays hidden.
					t = t.Find(step) ?? Inactive(step, t).transform;
					t.gameObject.SetActive(true);
				}
				// A name is tried as written in UILabel's assembly, then as UnityEngine.<name> in
				// Animation's assembly, so Animation resolves to UnityEngine.Animation.
				foreach (string type in parts[1].Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
					t.gameObject.AddComponent(typeof(UILabel).Assembly.GetType(type) ?? typeof(Animation).Assembly.GetType("UnityEngine." + type));
			}
		}
		return panel;
	}

	static GameObject Role(string name, Transform prefabs)
	{
		GameObject role = Model(name, prefabs, new[] { "idle01", "Idle_01", "Idle_02", "hello" });
		// HumanFaceAnim gets its own hello clip object, separate from the hello clip in the
		// model's Animation.
		role.AddComponent<HumanFaceAnim>().hello = new AnimationClip { name = "hello", length = 1 };
		return role;
	}

	// A placeholder model: a renderer, its clips, and the named empty children (a boat's seats).
	static GameObject Model(string name, Transform prefabs, string[] clips, params string[] children)
	{
		GameObject model = Inactive(name, prefabs);
		model.SetActive(true);
		model.AddComponent<MeshRenderer>();
		Clips(model, clips);
		// Children such as a boat's seats are active themselves, so they show whenever the model
		// does.
		foreach (string child in children) Inactive(child, model.transform).SetActive(true);
		return model;
	}
}
