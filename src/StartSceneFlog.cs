/*
 * Plays a jump clip once, then switches to a looping idle clip; disabling the object puts the
 * child back at a fixed local position.
 */
using UnityEngine;
using System.Collections;

public class StartSceneFlog : MonoBehaviour {

    public Animation ani;
    private bool isJump = false;
    public Transform child;

    // Use this for initialization
    void Start () 
    {
        StartCoroutine("playAnim");

        child.localPosition = Vector3.Slerp(child.localPosition, Vector3.zero, ani.animation["JumpFromWater"].length);

        if (child.localPosition == Vector3.zero)
        {
            isJump = true;
        }
	}

    void OnEnable()
    {
        isJump = false;
    }

    void OnDisable()
    {
        // Restores the child's fixed starting offset so the next enable begins from there.
        child.localPosition = new Vector3(1.831609F, -1.529627F, -1.661295F);
    }

    IEnumerator playAnim()
    {
        ani.Play("JumpFromWater");
        // Waits one full jump clip length before switching clips.
        yield return new WaitForSeconds(ani.animation["JumpFromWater"].length);
        ani.Play("AwaitLocal");
        // Loop mode is set after the switch so the idle clip repeats.
        ani.wrapMode = WrapMode.Loop;
    }

	// Update is called once per frame
	void Update () 
    {
	}
}
