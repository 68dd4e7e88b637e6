/*
 * Builds the start scene's 3D boat and crew for a role and moves the camera between the menu and
 * role panels. CreateBoat must run before CreateRoles, because role models are parented to the
 * pos1 to pos3 anchors on the current boat. The role's level picks the boat model and how many
 * crew members appear. ZoomIn and ZoomOut play a camera animation, wait for its length, then open
 * RolesPanel or MainPanel.
 */
using System.Collections;
using UnityEngine;

public class StartSceneCtrl : MonoBehaviour 
{
    public GameObject sceneCamera;
    public Transform Boat;
    private GameObject curBoat;
    private GameObject player1;
    private GameObject player2;
    private GameObject player3;
    public StartSceneCtrl ()
    {
    }

    public void Start()
    {       
        CreateBoat(LTUIInterface.instance.GetSelectedRoleId());
        CreateRoles(LTUIInterface.instance.GetSelectedRoleId());
        
        // Looks for the face animator on the model root, then in its children; the greeting is
        // skipped if neither has one.
        HumanFaceAnim faceAnim = (HumanFaceAnim)player1.GetComponent(typeof(HumanFaceAnim));
        if (faceAnim == null)
        {
            faceAnim = player1.GetComponentInChildren<HumanFaceAnim>();
        }
        if (faceAnim != null)
        {
            faceAnim.PlayHello();
        }

    }
    
    public void Initialize()
    {
    }
    
    public void UpdateBoatAndRoles(int roleId)
    {
        CreateBoat(roleId);
        CreateRoles(roleId);
    }
    
    void CreateBoat(int roleId = 0)
    {
        // The old boat is destroyed before its replacement is fetched, and the new model is
        // parented under Boat with a reset transform.
        Destroy(curBoat);
        curBoat = LTUIInterface.instance.GetBoatModelByLevel(LTUIInterface.instance.GetRoleLevel(roleId));
        AddChildToParent(curBoat.transform, Boat);
    }
    
    void CreateRoles(int roleId = 0)
    {
        int level = LTUIInterface.instance.GetRoleLevel(roleId);
        
        // The whole old crew is destroyed each time, including members not recreated at this
        // level.
        Destroy(player1);
        Destroy(player2);
        Destroy(player3);
        
        player1 = LTUIInterface.instance.GetRoleModelById(roleId);
        AddChildToParent(player1.transform, curBoat.transform.FindChild("pos1"));
        
		// The second crew member needs level 2 or more and Master.showXiaobai; the third needs
		// level 4 or more and both flags.
		if (Master.showXiaobai) {
	        if (level > 1){
	            player2 = LTUIInterface.instance.GetPlayer2Model();
	            AddChildToParent(player2.transform, curBoat.transform.FindChild("pos2"));
	        }
	        
	        if (Master.showMonkey && level > 3){
	            player3 = LTUIInterface.instance.GetPlayer3Model();
	            AddChildToParent(player3.transform, curBoat.transform.FindChild("pos3"));
	        }
		}
    }
    
    IEnumerator PlayerAnimation(GameObject player)
    {
        if (player)
        {
            player.animation.Play("Idle_01");
            yield return new WaitForSeconds(player.animation["Idle_01"].length);
            // Checked again because the model may be destroyed during the wait.
            if (player)
            {
                player.animation.CrossFade("Idle_02");
                player.animation.wrapMode = WrapMode.Loop;
            }
        }
    }
    
    void ZoomIn()
    {
        StartCoroutine("PlayZoomIn");
    }
    IEnumerator PlayZoomIn()
    {        
        sceneCamera.animation.Play("cameraZoomIn");
        yield return new WaitForSeconds(sceneCamera.animation["cameraZoomIn"].length);
        
        LTUIManager.instance.ShowPanel("RolesPanel");    
        // Plays the sound for the role that the roles panel holds as current.
        MusicManager.instance.PlayerRoleSound(LTUIManager.instance.GetPanel("RolesPanel").GetComponent<RolesUI>().curRoleId);
    }
    
    void ZoomOut()
    {
        StartCoroutine("PlayZoomOut");
    }
    IEnumerator PlayZoomOut()
    {        
        sceneCamera.animation.Play("cameraZoomOut");
        yield return new WaitForSeconds(sceneCamera.animation["cameraZoomOut"].length);
        
        LTUIManager.instance.ShowPanel("MainPanel");
    }
    
    // Update is called once per frame
    void Update ()
    {
    }	
    
    void AddChildToParent(Transform child, Transform parent)
    {
        // Resets local position, rotation and scale so the model sits exactly on its anchor.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }
}
