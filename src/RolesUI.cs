/*
 * Drives the role selection panel. It tracks the role index being browsed, rebuilds the 3D boat
 * and crew through StartSceneCtrl, and refreshes the hearts, level, page dots, labels, buy or
 * upgrade buttons and unlock price for that index. Role text comes from ParserUtil in Awake, and
 * role state from LTUIInterface. Browsing wraps around the role count through the A/D keys or a
 * horizontal one-finger swipe, accepted only while this panel is on top. Closing saves the browsed
 * role as selected and zooms the camera out; StartGame saves it and loads the game scene if the
 * role is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class RolesUI : MonoBehaviour {

    public static RolesUI instance;
    public GameObject HeartObject;
    public int curRoleId;
    private int preRoleId;
    private int RolesNum;

    public GameObject nodes;
    public Transform Hearts;
    public GameObject[] roles;
    public Transform models;
    public StartSceneCtrl sceneCtrl;

    private bool isLock;
    public GameObject buyButton;
    public GameObject upgradeButton;
    public GameObject upgradeNum;
    private List<RoleModel> roleModelList;

    //角色属性信息
    public UILabel curLevelLabel;
    public UILabel nameLabel;
    public UILabel skillLabel;
    public GameObject descObject;
    public UILabel propLabel;
    public UILabel jinbiLabel;

    //货币信息
    public UILabel totalCoinLabel;
    public UILabel totalDiamondLabel;
    
    public GameObject payInfoObj;

    void Awake()
    {
        // The last instance to run Awake becomes the static handle.
        instance = this;
        ParserUtil p = new ParserUtil();
        // Role text rows, looked up by GetRoleMode with 1-based IDs.
        roleModelList = p.parserRoles();
    }

    // Use this for initialization
    void Start()
    {
        // OnEnable runs before Start on the first enable, so this repeats Flush. Role 0 is then
        // unlocked if needed, and the buttons and price are redrawn to reflect it.
        Flush();
        UpdataLabels();

        //解锁第一个角色
        if (!LTUIInterface.instance.IsRoleUnlock(0))
        {
            // Guarantees at least role 0 is playable on a fresh save.
            LTUIInterface.instance.UnlockRole(0);
        }

        ShowBuyOrUpgradeButton();
        UpdatePayInfo();
    }

    void OnEnable()
    {
        // Looks up the scene controller by the object name Start on every enable, replacing any
        // value set in the Inspector.
        sceneCtrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
        // Browsing starts at the currently selected role.
        curRoleId = LTUIInterface.instance.GetSelectedRoleId();
        Flush();
        UpdateRoleModel();
        UpdateNodes();
    }


	/// <summary>
	/// Swipe state: mouse holds the touch start point, and Vector2.zero means no start has been
	/// recorded.
	/// </summary>
	Vector2 mouse = Vector2.zero;
    Vector2 mouseUp = Vector2.up;
	/// <summary>
	/// A move counts as horizontal when its dot product with up lies strictly between -0.6 and 0.6,
	/// i.e. more than about 53 degrees from vertical.
	/// </summary>
	float angleValue = 0.6f;
	/// <summary>
	/// Minimum horizontal travel, in screen pixels, for a swipe.
	/// </summary>
	float length = 20;
	/// <summary>
	/// Cleared when a swipe fires and reset only when all fingers lift, so one gesture changes the
	/// role once.
	/// </summary>
	bool active = true;
    void Update()
    {
        // Input is ignored unless this panel is top-most, so overlays such as the upgrade panel
        // don't receive role switches.
        if(LTUIManager.instance.GetTopPanel() != gameObject){
            return;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            PreBtnClick();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            NextBtnClick();
        }
        
        int touchCount = Input.touchCount;
		if (touchCount == 0)
		{
			// No touches: forget the start point and re-arm.
			mouse = Vector2.zero;
			active = true;
		} else if (touchCount == 1 && active)
		{
			Touch touch = Input.GetTouch(0);
			// The first frame of a touch records the start and later frames compare against it. A
			// touch that starts exactly at (0,0) looks the same as no start.
			if (mouse != Vector2.zero) {
                Vector2 mouseCurr = touch.position;
				float angle = Vector2.Dot(mouseUp, (mouseCurr - mouse).normalized);
				if (angle > -angleValue && angle < angleValue)
				{
					// A move left of 20 px or more shows the next role; e.g. a start x of 300 and
					// a current x of 270 give 30, which fires.
					if (mouse.x - mouseCurr.x >= length)
					{
                        Debug.Log("left!!!!!" + (mouse.x - mouseCurr.x));
                        NextBtnClick();
						active = false;
					} else if (mouseCurr.x - mouse.x >= length)
					{
						Debug.Log("right!!!!!" + (mouseCurr.x - mouse.x));
                        PreBtnClick();
						active = false;
					};
					
				}
				
			} else
			{
				mouse = touch.position;
			}
		} 
    }

    /// <summary>
    /// Buy shows for a locked role and upgrade for an unlocked one. The badge shows levels left
    /// only when the role is unlocked and below max.
    /// </summary>
    void ShowBuyOrUpgradeButton()
    {
        bool roleIsUnLock = LTUIInterface.instance.IsRoleUnlock(curRoleId);
        buyButton.SetActiveRecursively(!roleIsUnLock);
        upgradeButton.SetActiveRecursively(roleIsUnLock);
        int level = LTUIInterface.instance.GetRoleLevel(curRoleId);
        if(level < LTUIInterface.instance.GetRoleMaxLevel()){
            upgradeNum.transform.FindChild("num").GetComponent<UILabel>().text = (LTUIInterface.instance.GetRoleMaxLevel() - level).ToString();
        }
        upgradeNum.SetActiveRecursively(roleIsUnLock && level < LTUIInterface.instance.GetRoleMaxLevel());
    }

    void Flush()
    {
        // RolesNum is refreshed only here, so Next and Pre wrap on the count read at the last
        // Flush.
        RolesNum = LTUIInterface.instance.GetRolesNum();
        ShowBuyOrUpgradeButton();
        UpdateHearts();
        UpdateUserCurrency();
        curLevelLabel.text = "LV." + LTUIInterface.instance.GetRoleLevel(curRoleId);
        UpdatePayInfo();
    }
    
    void UpdateUserCurrentLevel(){
         curLevelLabel.text = "LV." + LTUIInterface.instance.GetRoleLevel(curRoleId);        
    }

    public void NextBtnClick()
    {
        // Wraps past the last role to 0; e.g. with 5 roles, index 4 goes to 0. Both branches play
        // the role's sound and rebuild the view.
        if (curRoleId < RolesNum - 1)
        {
			preRoleId = curRoleId;
            curRoleId++;
            MusicManager.instance.PlayerRoleSound(curRoleId);
            UpdateRoleModel();
        }
        else
        {
            curRoleId = 0;
            MusicManager.instance.PlayerRoleSound(curRoleId);
            UpdateRoleModel();
        }
    }

    public void PreBtnClick()
    {
        // Wraps from 0 to RolesNum - 1.
        if (curRoleId > 0)
        {
			preRoleId = curRoleId;
            curRoleId--;
            MusicManager.instance.PlayerRoleSound(curRoleId);
            UpdateRoleModel();
        }
        else
        {
            curRoleId = RolesNum - 1;
            MusicManager.instance.PlayerRoleSound(curRoleId);
            UpdateRoleModel();
        }
    }

    void UpdateUserCurrency()
    {
        totalCoinLabel.text = LTUIInterface.instance.GetPlayerCurrency(CurrencyType.Coin) + string.Empty;
        totalDiamondLabel.text = LTUIInterface.instance.GetPlayerCurrency(CurrencyType.Diamond) + string.Empty;
    }

    private RoleModel GetRoleMode(int id)
    {
        // Role indices are 0-based but parsed IDs are 1-based, so index 2 matches ID 3. Returns
        // null when no row matches.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].ID == id + 1)
            {
                return roleModelList[i];
            }
        }
        return null;
    }

    private void UpdatePayInfo(){
        // Every part is re-shown first, because an earlier call for another role may have hidden
        // the Info2 group or the Info1 icon.
        payInfoObj.SetActive(true);
        payInfoObj.transform.Find("Info2").gameObject.SetActive(true);
        payInfoObj.transform.Find("Info1/icon").GetComponent<UISprite>().gameObject.SetActive(true);
        bool roleIsUnLock = LTUIInterface.instance.IsRoleUnlock(curRoleId);
        // Hidden once the role is unlocked; the switch below still fills in the texts on the
        // hidden object.
        if(roleIsUnLock){
            payInfoObj.SetActive(false);
        }
        // Prices by role index: role 0 shows no price, roles 3 and 4 show only one price with
        // Info2 hidden, and role 4 also hides the Info1 icon.
        switch(curRoleId){
            case 0:
                payInfoObj.SetActive(false);
                break;
            case 1:
                payInfoObj.transform.Find("Info1/icon").GetComponent<UISprite>().spriteName = "xr_zuanshi";
                payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text = "30";
                payInfoObj.transform.Find("Info2/icon").GetComponent<UISprite>().spriteName = "sp_4";
                // The second price shows the item count held against the amount required; e.g.
                // holding 12 shows 12/50.
                payInfoObj.transform.Find("Info2/price").GetComponent<UILabel>().text = ItemManager.instance.GetItemById(54).quantity + "/50";
                break;
            case 2:
                payInfoObj.transform.Find("Info1/icon").GetComponent<UISprite>().spriteName = "xr_zuanshi";
                payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text = "60";
                payInfoObj.transform.Find("Info2/icon").GetComponent<UISprite>().spriteName = "sp_5";
                payInfoObj.transform.Find("Info2/price").GetComponent<UILabel>().text = ItemManager.instance.GetItemById(55).quantity + "/80";
                break;
            case 3:
                payInfoObj.transform.Find("Info1/icon").GetComponent<UISprite>().spriteName = "js_jinbi";
                payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text = "50000";
                payInfoObj.transform.Find("Info2").gameObject.SetActive(false);
                break;
            case 4:
                payInfoObj.transform.Find("Info1/icon").GetComponent<UISprite>().gameObject.SetActive(false);
                payInfoObj.transform.Find("Info1/price").GetComponent<UILabel>().text = "6 元";
                payInfoObj.transform.Find("Info2").gameObject.SetActive(false);
                break;
        }
    }
    
    void UpdataLabels()
    {
        // Default layout: description hidden and both attribute labels shown; the branches below
        // override it.
        descObject.SetActive(false);
        jinbiLabel.gameObject.SetActive(true);
        propLabel.gameObject.SetActive(true);

        RoleModel roleModel = GetRoleMode(curRoleId);
        nameLabel.text = roleModel.name;
        skillLabel.text = roleModel.skill;
        curLevelLabel.text = "LV." + LTUIInterface.instance.GetRoleLevel(curRoleId);

        // The role description shows for a locked role or one at level 1, and the attribute text
        // below can replace it.
        if (LTUIInterface.instance.IsRoleUnlock(curRoleId) && LTUIInterface.instance.GetRoleLevel(curRoleId) > 1)
        {
            descObject.SetActive(false);
        }
        else
        {
            descObject.SetActive(true);
            descObject.GetComponent<UILabel>().text = roleModel.description;
        }

        string attr = string.Empty;
        int level = LTUIInterface.instance.GetRoleLevel(curRoleId);
        // Levels 1 to 5 select attr1 to attr5. Any other level leaves attr empty, which falls to
        // the last branch.
        switch (level)
        {
            case 1:
                attr = roleModel.attr1;
                break;
            case 2:
                attr = roleModel.attr2;
                break;
            case 3:
                attr = roleModel.attr3;
                break;
            case 4:
                attr = roleModel.attr4;
                break;
            case 5:
                attr = roleModel.attr5;
                break;
            default:
                break;
        }

        // A nonempty attr is split on commas and must contain at least one, since attrs[1] is
        // read. E.g. "a,b" puts a in jinbiLabel and b in propLabel, while "a," leaves attrs[1]
        // empty, so a goes to the description label instead.
        if (!attr.Equals(string.Empty))
        {
            string[] attrs = attr.Split(new char[] { ',' });
            if (attrs[1].Length == 0)
            {
                descObject.SetActive(true);
                jinbiLabel.gameObject.SetActive(false);
                propLabel.gameObject.SetActive(false);
                descObject.GetComponent<UILabel>().text = attrs[0];
            }
            else
            {
                descObject.SetActive(false);
                jinbiLabel.gameObject.SetActive(true);
                propLabel.gameObject.SetActive(true);
                jinbiLabel.text = attrs[0];
                propLabel.text = attrs[1];
            }
        }
        else
        {
            // No attribute text for this level: both attribute labels are hidden and cleared, and
            // the description label is shown.
            descObject.SetActive(true);
            jinbiLabel.gameObject.SetActive(false);
            propLabel.gameObject.SetActive(false);
            jinbiLabel.text = string.Empty;
            propLabel.text = string.Empty;
        }
    }

    void UpdateRoleModel()
    {
        // Full redraw after the browsed role changes; the 3D models are rebuilt first through
        // StartSceneCtrl.
        sceneCtrl.UpdateBoatAndRoles(curRoleId);
        ShowBuyOrUpgradeButton();
        UpdateHearts();
        UpdataLabels();
        UpdateNodes();
        UpdatePayInfo();
        UpdateUserCurrentLevel();
    }

    void UpdateHearts()
    {
        int curLevel = LTUIInterface.instance.GetRoleLevel(curRoleId);
        for (int i = 0; i < Hearts.childCount; i++)
        {
            // Hearts at indices below the level are filled and the rest are empty, so level 3
            // fills children 0 to 2. MakePixelPerfect resizes each sprite to fit the swapped
            // image.
            Hearts.GetChild(i).GetComponent<UISprite>().spriteName = i < curLevel ? "xr_manxin" : "xr_kongxin";
            Hearts.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    void UpdateNodes()
    {
        for (int i = 0; i < nodes.transform.childCount; i++)
        {
            // Dots are children named 1, 2, 3 and so on; dot i+1 stands for role i. The loop runs
            // over the child count, not RolesNum.
            GameObject obj = nodes.transform.FindChild((i + 1).ToString()).gameObject;
            // The current role takes priority over unlock state when picking the sprite.
            if (i == curRoleId)
            {
                obj.GetComponent<UISprite>().spriteName = "xr_lvdian";
            }
            else if (LTUIInterface.instance.IsRoleUnlock(i))
            {
                obj.GetComponent<UISprite>().spriteName = "xr_huangdian";
            }
            else
            {
                obj.GetComponent<UISprite>().spriteName = "xr_huidian";
            }
        }
    }

    void OnBuy()
    {
		LTUIInterface.instance.PayUnlockRole(curRoleId);
		// Only the buy and upgrade buttons are refreshed after the purchase request.
		ShowBuyOrUpgradeButton();
    }

    void OnUpgrade()
    {
        MusicManager.instance.PlayerSound(MusicType.Upgrade);
        LTUIManager.instance.ShowPanel("UpgradePanel", 500);
        // roleId is assigned before Flush is sent so the upgrade panel draws the browsed role.
        LTUIManager.instance.GetPanel("UpgradePanel").GetComponent<UpgradeUI>().roleId = curRoleId;
        LTUIManager.instance.GetPanel("UpgradePanel").SendMessage("Flush");
    }

    void OnClose()
    {
        GoMenu();
    }
    
    void GoMenu(){
        // Saves the browsed role as the selected role before leaving.
        LTUIInterface.instance.SelectRole(curRoleId);
        MusicManager.instance.StopBGM();
        MusicManager.instance.PlayMenuBGM();
        LTUIManager.instance.HidePanel("RolesPanel");
        // ZoomOut plays the camera animation and then shows MainPanel.
        sceneCtrl.SendMessage("ZoomOut");
    }
    
    void StartGame()
    {
        // Only an unlocked role can start a run; a locked one opens LockRoleAlertView instead.
        if(LTUIInterface.instance.IsRoleUnlock(curRoleId)){
            MusicManager.instance.StopBGM();
            LTUIManager.instance.HidePanel("RolesPanel");
            LTUIInterface.instance.SelectRole(curRoleId);
            LTUIInterface.instance.GotoGameScene();
        }else{
            LTUIManager.instance.ShowPanel("LockRoleAlertView");
        }
    }

    public void BuyGoodsInStore()
	{
		LTUIManager.instance.ShowPanel("StorePanel");
	}
}
