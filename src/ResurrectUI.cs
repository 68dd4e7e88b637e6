/*
 * Runs the revive panel shown when a run ends. On enable it hides the upgrade, revive and close
 * groups, requests a score summary for detailLabel, and counts the run score up on scoreLabel in
 * time with scoreAudio. While that count runs, lockPanel makes Update, OnClose, OnUpgrade and
 * OnResurrection do nothing. Once it ends, the groups appear and one button is pulsed as a hint,
 * picked from a run counter kept in PlayerPrefs. After unlocking, Update refreshes the
 * remaining-levels badge and upgradeMask every frame.
 */
using UnityEngine;
using System.Collections;

public class ResurrectUI : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
    }
    
    public UILabel detailLabel;
    public UILabel tipLabel;
    
    public GameObject upgradeNumObj;
    public GameObject upgradeMask;
    
    public GameObject upgradeGroup;
    public GameObject resurrentGroup;
    public GameObject closeGroup;
    
    public TweenPosition xiaoxinAni;
    
    public UILabel scoreLabel;
    public AudioClip scoreAudio;
    public AnimationCurve aniCurve;
    
    /// <summary>
    /// True from OnEnable until the score count-up finishes; it blocks the button handlers and the
    /// per-frame refresh.
    /// </summary>
    private bool lockPanel;
    /// <summary>
    /// Pulse cycles per hint. Each cycle takes 0.7 s, so 100 cycles last about 70 s.
    /// </summary>
    private int flashNum = 100;
    
    public void updateBtnEffectAndTip(){
        int _lev = LTUIInterface.instance.GetRoleLevel(RoleManager.instance.curRoleId);
        // Stops any earlier pulse, and any other coroutine on this component, so only one button
        // flashes at a time.
        StopAllCoroutines();
        // Choice by stored run count: 0 gives no pulse and 1 to 3 pulse revive. Above 3, upgrade
        // or revive is pulsed at random while the role is below max level, otherwise revive.
        if(playCount>0 && playCount<=3){
            StartCoroutine("ShowGuideButton", resurrentGroup);
        }else if(playCount > 3){
            if(_lev<LTUIInterface.instance.GetRoleMaxLevel()){
                // Integer Random.Range excludes the upper bound, so this is 0 or 1, a 50/50 pick.
                int flagLevel = Random.Range(0,2);
                if(flagLevel == 0){
                    StartCoroutine("ShowGuideButton", upgradeGroup);
                }else{
                    StartCoroutine("ShowGuideButton", resurrentGroup);
                }
            }else{
                StartCoroutine("ShowGuideButton", resurrentGroup);
            }
        }
        // Written back through PlayerPrefs, so the count persists between sessions. OnUpgrade also
        // calls this method and so also advances the count.
        playCount++;
    }
    
    IEnumerator ShowGuideButton(GameObject btn){
        // Each cycle scales up to 1.15 over 0.35 s, then back to 1 over 0.35 s. The waits match
        // the tween lengths so the tweens don't overlap.
        for(int i=0; i<flashNum; i++){
            TweenScale.Begin(btn, 0.35f, Vector3.one*1.15f);
            yield return new WaitForSeconds(0.35f);
            TweenScale.Begin(btn, 0.35f, Vector3.one*1f);
            yield return new WaitForSeconds(0.35f);
        }
        yield return 1;
    }
    
    void OnEnable() {
        // Restarts the tween from its beginning so it replays on every opening.
        xiaoxinAni.ResetToBeginning();
        xiaoxinAni.Play(true);
        
        
        upgradeGroup.SetActive(false);
        resurrentGroup.SetActive(false);
        closeGroup.SetActive(false);
        // The summary text arrives later through the SetDetail callback.
        RankManager.instance.HandlePlayerScoreOnDie(SetDetail);
        lockPanel = true;
        StartCoroutine("ShowAniScore");
    }
    
    IEnumerator ShowAniScore(){
        int target = LTUIInterface.instance.GetPlayerRunScore();
        NGUITools.PlaySound(scoreAudio);
        float time = scoreAudio.length;
        // Steps are 6% of the clip length, so the loop runs about 17 times. Each step maps the
        // elapsed fraction through aniCurve, clamped to 0..1; e.g. a target of 500 with a curve
        // value of 0.42 shows 210.
        for(float upTime=0; upTime<time; upTime+=time*0.06f){
            float p = Mathf.Clamp01(aniCurve.Evaluate(upTime/time));
            scoreLabel.text = Mathf.FloorToInt(target*p).ToString();
            yield return new WaitForSeconds(time*0.06f);
        }
        // Sets the exact target, since the last step may stop short of the curve's end.
        scoreLabel.text = target.ToString();
        // Buttons unlock only after the count-up ends.
        lockPanel = false;
        upgradeGroup.SetActive(true);
        resurrentGroup.SetActive(true);
        closeGroup.SetActive(true);
        updateBtnEffectAndTip();
    }

    void Update()
    {
      
        // Runs every frame once unlocked, so level changes made in UpgradePanel show without
        // reopening this panel.
        if(!this.lockPanel){
            ShowBuyOrUpgradeButton();
        }
    }
    
    void SetDetail(string info)
    {
        Debug.Log("ResurrectUI:  setDeatil : " + info);
        this.detailLabel.text = info;
    }

    void ShowBuyOrUpgradeButton()
    {
        // Uses the selected role id, whereas updateBtnEffectAndTip reads RoleManager's curRoleId.
        int roleId = LTUIInterface.instance.GetSelectedRoleId();
        bool roleIsUnLock = LTUIInterface.instance.IsRoleUnlock(roleId);
        int level = LTUIInterface.instance.GetRoleLevel(roleId);
        if(level < LTUIInterface.instance.GetRoleMaxLevel()){
            // The badge text is the number of levels left; e.g. with a max of 5 at level 2 it
            // shows 3.
            upgradeNumObj.transform.FindChild("num").GetComponent<UILabel>().text = (LTUIInterface.instance.GetRoleMaxLevel() - level).ToString();
        }
        upgradeNumObj.SetActiveRecursively(roleIsUnLock && level < LTUIInterface.instance.GetRoleMaxLevel());
        
        // The mask is on only for role 0 at level 1, and while it is active OnClose returns early.
        if(roleId == 0 && level == 1){
            upgradeMask.SetActive(true);
        }else{
            upgradeMask.SetActive(false);
        }
    }
    
    int playCount{
        get{
            // Each get or set goes straight to PlayerPrefs under PlayGameCount_reg; the value
            // defaults to 0 when the key is absent.
            return PlayerPrefs.GetInt("PlayGameCount_reg", 0);
        }
        set{
            PlayerPrefs.SetInt("PlayGameCount_reg", value);
        }
    }
    
  
    void OnClose()
    {
		if (upgradeMask.activeSelf || lockPanel)  
			return;
        LTUIManager.instance.HidePanel("ResurrectPanel");
        LTUIManager.instance.HidePanel("GameRunPanel");
        LTUIManager.instance.ShowPanel("GameOverPanel");
    }

    void OnUpgrade()
    {
		if (lockPanel)  
			return;
        LTUIManager.instance.ShowPanel("UpgradePanel");
        // roleId is assigned before Flush is sent so the upgrade panel refreshes for the selected
        // role.
        LTUIManager.instance.GetPanel("UpgradePanel").GetComponent<UpgradeUI>().roleId = LTUIInterface.instance.GetSelectedRoleId();
        LTUIManager.instance.GetPanel("UpgradePanel").SendMessage("Flush");
        updateBtnEffectAndTip();
    }

    void OnResurrection()
    {
		if (lockPanel)
			return;
        LTUIInterface.instance.PayPlayerResurrection();
    }
}
