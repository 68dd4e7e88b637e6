/*
 * Builds the store grid from parsed item data, then handles paging, purchases and a coin reward
 * animation. Awake orders the items by ID. Start counts the pages and creates one prefab per item.
 * Each item's button routes clicks by the instance name to BuyGood or BuyProp. The paging buttons
 * and drag snapping both set curColumnId and send the SpringPanel to x = -pageWidth × page.
 * ShowCoinAnim grants coins along a curve, and OnClose does nothing until that coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Paged shop grid. Each page (column) holds six items in a three-by-two block, and the drag panel
/// scrolls by pageWidth per page.
/// </summary>
public class StoreUI: MonoBehaviour {
	public Transform DragPanel;
	public int curColumnId;
	private int preColumnId;
	private int ColumnNum;

	public UIButton doubleCoinButton;
	public UILabel doubleCoinPriceLabel;

	/// <summary>
	/// One page is three item columns (3 × 220 = 660), so scrolling by pageWidth moves exactly one
	/// page.
	/// </summary>
	float pageWidth=660;
	int width=220;
	int height=460;

	List<StoreItemModel> listItems;
	StoreItemModel[] infos;
	GameObject[] storeItemList; 
	public Transform parentTransform;
	public Transform upPos;  

	private bool firstPress;

	private float upSpeed=0.25f;

	void Awake(){
		ParserUtil parser = new ParserUtil ();
		listItems = parser.parserStoreItems ();
		// infos[i] holds the item whose ID is i+1, or null if no item has that ID, so infos
		// follows ID order while listItems keeps parse order.
		infos = new StoreItemModel[listItems.Count];
		for (int i=0;i<listItems.Count;i++) {
			infos [i] = GetItemModel (i);
		}
	}

	private bool IsShowPropInStore{
		get{
			return false;
		}
		set{
		}
	}

	void Start () {
		upPos.localPosition = new Vector3 (-250, 210, 0);
		// Six items a page, rounded up. For example, 11 items gives 10/6+1 = 2 pages, and 12 items
		// gives 2 as well.
		ColumnNum = (infos.Length - 1) / 6 + 1;
		OnInitStoreUI ();
	}
	
	// Update is called once per frame
	void Update () {
		// Shifts the clip region by the negative of the panel's x, so the visible window stays put
		// while the content moves under it.
		DragPanel.GetComponent<UIPanel> ().clipOffset = new Vector2 (-DragPanel.localPosition.x, 0);

		// doubleCoinPriceLabel is re-pointed in OnInitStoreUI to the button label of the item with
		// ID 1, and this replaces its price with a fixed owned-status text every frame.
		if (LTUIInterface.instance.IsDoubleCoin) {
			doubleCoinPriceLabel.text = "已拥有";
		}
	}
	
	public void NextBtnClick(){
		if(curColumnId<ColumnNum-1){
			preColumnId=curColumnId;
			curColumnId++;
			Debug.Log("NextBtnClick : "+curColumnId); 
			UpdateGoods();
		}else{
			// On the last page this still re-snaps to the current page, which pulls back a panel
			// that was dragged past the end.
			UpdateGoods();
		}
	}
	
	public void PreBtnClick(){
		if(curColumnId>0){
			preColumnId=curColumnId;
			curColumnId--;
			Debug.Log("PreBtnClick : "+curColumnId);
			UpdateGoods();
		}else{
			UpdateGoods();
		}
	}
	
	private void UpdateGoods(){
		Debug.Log("target"+(-pageWidth*curColumnId));
		// Cancels pending spring invokes, then sets a new target and re-enables the spring. For
		// example, page 2 targets x = -1320.
		DragPanel.GetComponent<SpringPanel>().CancelInvoke();
		DragPanel.GetComponent<SpringPanel>().target=new Vector3(-pageWidth*curColumnId,0,0);
		DragPanel.GetComponent<SpringPanel>().enabled=true;
		
	}


	/// <summary>
	/// Linear search for ID id+1, returning null when none matches.
	/// </summary>
	private StoreItemModel GetItemModel (int id)
	{
		for (int i=0;i<listItems.Count;i++) {
			if (listItems [i].ID == id+1) {
				return listItems [i];
			}
		}
		return null;
	}
	
	void OnInitStoreUI(){
		// Destroys the earlier instances first, so calling this again does not stack duplicates.
		DestroyRankItem();
		if(infos!=null){
			GameObject go=Resources.Load("UI/StoreItem",typeof(GameObject)) as GameObject;
			storeItemList=new GameObject[infos.Length];
			StoreItemModel model=null;
			for(int i=0;i<infos.Length;i++){
				// Reads listItems in parse order, not infos.
				model=listItems[i];
				GameObject goodObj=(GameObject.Instantiate(go))as GameObject;
				storeItemList[i]=goodObj;
				// BuyGood and BuyProp parse this name back with Substring(4), giving n = i+1.
				goodObj.name="good"+(i+1);
				goodObj.SetActive(true);
				goodObj.transform.parent=parentTransform.transform;
				// The page offset is i/6 × 660 and the column is i%3 × 220. For example, i=7 gives
				// -250 + 660 + 220 = 630.
				float x=upPos.localPosition.x+i/6*3*width+i%3*width;
				// The first three slots of each page go in the top row (m=0) and the next three go
				// one height lower. For example, i=10 gives 10%6 = 4, so m=1 and y = 210 - 460 =
				// -250.
				int m=(i-i/6*6)%6<3?0:1;
				
				float y=upPos.localPosition.y-m*height;
				goodObj.transform.localPosition=new Vector3(x,y,0);
				goodObj.transform.localScale=Vector3.one;
				goodObj.transform.FindChild("icon").GetComponent<UISprite>().spriteName=model.bigIconName;
				goodObj.transform.FindChild("icon").GetComponent<UISprite>().MakePixelPerfect();
				if(model.ID == 1){
					doubleCoinPriceLabel=goodObj.transform.FindChild("Button/Label").GetComponent<UILabel>();
				}
				if(model.title.Length>0){
					goodObj.transform.Find("ribbon").gameObject.SetActive(true);
					goodObj.transform.FindChild("discount").GetComponent<UILabel>().text=model.title;
				}else{
					goodObj.transform.Find("ribbon").gameObject.SetActive(false);
					goodObj.transform.FindChild("discount").GetComponent<UILabel>().text=model.title;
				}
				goodObj.transform.FindChild("Label").GetComponent<UILabel>().text=model.description+string.Empty;
				goodObj.transform.FindChild("Button/Label").GetComponent<UILabel>().text=model.price;


				// With a small icon, the description moves from Label to numLabel and Label is
				// hidden.
				if(model.smallIconName.Length>0){
					goodObj.transform.FindChild("smallIcon").GetComponent<UISprite>().spriteName=model.smallIconName;
					goodObj.transform.FindChild("smallIcon").GetComponent<UISprite>().MakePixelPerfect();
					goodObj.transform.FindChild("Label").gameObject.SetActive(false);
					goodObj.transform.FindChild("numLabel").GetComponent<UILabel>().text=model.description;
				}else{
					goodObj.transform.FindChild("smallIcon").gameObject.SetActive(false);
				}

				// With a button icon, the price shows on buttonLabel and the plain Label is
				// hidden.
				if(model.buttonIconName.Length>0){
					goodObj.transform.FindChild("Button/buttonIcon").gameObject.SetActive(true);
					goodObj.transform.FindChild("Button/buttonIcon").GetComponent<UISprite>().spriteName=model.buttonIconName;
					goodObj.transform.FindChild("Button/buttonLabel").gameObject.SetActive(true);
					goodObj.transform.FindChild("Button/buttonLabel").GetComponent<UILabel>().text=model.price;

					goodObj.transform.FindChild("Button/Label").gameObject.SetActive(false);
				}

				UIButton cbtn=goodObj.transform.FindChild("Button").GetComponent<UIButton>();
				// goodObj is declared inside the loop body, so each delegate captures its own
				// instance. Items 0–7 buy through goodChargeIDS.
				if(i<=7){
					EventDelegate.Add(cbtn.onClick,delegate(){
						Debug.Log(UIButton.current.name);
						BuyGood(goodObj);
					});
				}
				// Items 8–10 are shown or hidden by IsShowPropInStore, whose getter returns false,
				// and they map to props by name in BuyProp.
				if(i>7&&i<11){

					if(IsShowPropInStore){
						goodObj.SetActive(true);
					}else{
						goodObj.SetActive(false);
					}

					EventDelegate.Add(cbtn.onClick,delegate(){
						Debug.Log(UIButton.current.name);
						BuyProp(goodObj);
					});
				}
			}
		}
	}
	
	public void DestroyRankItem(){
		if(storeItemList!=null){
			for(int i=0;i<storeItemList.Length;i++){
				Destroy(storeItemList[i]);
			}
			storeItemList=null;
		}
	}

	/// <summary>
	/// The order matches good1 to good8, since BuyGood indexes this array with n-1.
	/// </summary>
	ChargeID[] goodChargeIDS=new ChargeID[]{
		ChargeID.Diamond20,
		ChargeID.Diamond70,ChargeID.Diamond180,
		ChargeID.Diamond600,ChargeID.DoubleCoin,
		ChargeID.Gold10000,ChargeID.Gold30000,ChargeID.Gold60000
	};

	void DragIcon(){
		int id;
		// A positive x means the panel was dragged past the first page, so it snaps to page 0.
		if(DragPanel.localPosition.x>0){
			id=0;
		}else{
			// Rounds the drag offset to the nearest page. For example, x=-1000 gives
			// floor(-670/660) = -2, so page 2.
			id=Mathf.Abs(Mathf.FloorToInt((DragPanel.localPosition.x+pageWidth*0.5f)/pageWidth));
		}
		// Clamps to the last page when the panel is dragged past the end.
		id=id>ColumnNum-1?ColumnNum-1:id;
		if(id!=curBoxId){
			preBoxId=curBoxId;
			curBoxId=id;
		}
		
	}
	
	
	
	
	private int preBoxId;
	private int curBoxId;
	/// <summary>
	/// Snaps to curBoxId, so DragIcon must run first for it to reflect the latest drag position.
	/// </summary>
	private void AdjustIconsAfterDrag(){
		if(curColumnId!=curBoxId){
			preColumnId=curColumnId;
			curColumnId=curBoxId;
		}
		DragPanel.GetComponent<SpringPanel>().CancelInvoke();
		DragPanel.GetComponent<SpringPanel>().target=new Vector3(-pageWidth*curColumnId,0,0);
		DragPanel.GetComponent<SpringPanel>().enabled=true;
		
	}
	
	
	
	float p=0;
	float upTime=0f;
	int cur=0;
	public GameObject doubleCoinObj;
	public UISprite coinObj;
	public AnimationCurve aniCurve;
	public GameObject goldIcon;
	private int pre=0;
	private int add=0;
	private int total;
	int target=50000;
	
	
	public void ShowCoinAnim(){
		StartCoroutine ("showDoubleCoin");
	}
	
	private bool canClose=true;
	
	IEnumerator showDoubleCoin(){
		canClose=false;
		doubleCoinObj.SetActive(true);
		coinObj.gameObject.SetActive(true);
		// Converts the gold icon's world position into the local space of coinObj's parent,
		// because TweenPosition moves localPosition.
		Vector3 targetPos =coinObj.parent.transform.InverseTransformPoint(goldIcon.transform.position);
		TweenPosition.Begin(coinObj.gameObject,0.1f,targetPos).style=UITweener.Style.Loop;
		upTime=0;
		// Runs about 200 steps of 0.005 with 0.01 s waits between them, so the animation lasts at
		// least about two seconds.
		while(upTime<1){
			upTime+=0.005f;
			p=Mathf.Clamp01(aniCurve.Evaluate(upTime));
			cur=Mathf.FloorToInt(target* p);
			// Adds only the change since the last step, so the additions sum to the last cur minus
			// the starting pre. For example, p going from 0.1 to 0.25 raises cur from 5000 to
			// 12500 and adds 7500.
			add=cur-pre;
			pre=cur;
			total+=add;
			LTUIInterface.instance.AddPlayerCurrency(CurrencyType.Coin,add);
			yield return new WaitForSeconds(0.01f);
		}
		Debug.Log (total);
		canClose=true;
		cur = 0;
		doubleCoinObj.SetActive(false);
		coinObj.gameObject.SetActive(false);
	}

	public void OnClose(){
		// Ignored while showDoubleCoin runs. onClose hides the panel with no check.
		if(canClose){
			onClose();
		}
	}
	
	public void onClose(){
		LTUIManager.instance.HidePanel("StorePanel",false);
	}
	
	public void BuyGood(GameObject good){
		int n=int.Parse(good.name.Substring(4));
		// Buying double coin again is skipped once it is owned.
		if(goodChargeIDS[n-1]==ChargeID.DoubleCoin&&LTUIInterface.instance.IsDoubleCoin){
			return;
		}
		LTUIInterface.instance.PayBuyStoreGoods(goodChargeIDS[n-1]);
	}
	
	public void BuyProp(GameObject prop){
		Debug.Log(prop.name);
		int n=int.Parse(prop.name.Substring(4));
		// n values 9–11 come from items 8–10; any other n buys nothing.
		switch(n){
		case 9:
			LTUIInterface.instance.PayBuyPropInStore(PropType.Shield);
			break;
		case 10:
			LTUIInterface.instance.PayBuyPropInStore(PropType.StartRideShark);
			break;
		case 11:
			LTUIInterface.instance.PayBuyPropInStore(PropType.Magnet);
			break;
		}
	}
}
