using UnityEngine;
using System.Collections;

public class StartSceneMonkey : MonoBehaviour {

    public Animation ani;
	// Use this for initialization
    void OnEnable()
    {
        // Started on every enable. Disabling the object stops the coroutine, so each enable
        // replays the delayed fly.
        StartCoroutine("playAnim");
    }
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    IEnumerator playAnim()
    {
        // The animated object stays hidden for 2 seconds, then plays fly once.
        yield return new WaitForSeconds(2f);
        ani.gameObject.SetActive(true);
        ani.Play("fly");
        ani.wrapMode = WrapMode.Once;
    }
}
