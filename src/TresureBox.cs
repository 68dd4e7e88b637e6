/*
 * Spins a pickup and bobs it along a water curve while it is on screen. On trigger contact it
 * counts a box, asks the run panel to play its animation, hides itself and adds 100 to the run
 * score. Init records the local position whose y the bob is offset from.
 */
using UnityEngine;

/// <summary>
/// 夺宝奇兵节目切换到场景，先执行飘动
/// 船划到箱子跟前，隐藏掉开始飘动
/// </summary>
public class TresureBox : MonoBehaviour
{

    Transform Self;
    Vector3 TempPos;

    public float Speed = 200f;
    float SpeedTemp;

    public AnimationCurve WaterClip;
    float h;

    bool damping = false;
    bool startMagnet = false;
    bool canBeMagnet = false;



    void Awake()
    {
		Self = transform;
    }
	public void Init()
	{
		Self = transform;
		TempPos = Self.localPosition;
	}
	// Update is called once per frame
	void Update ()
	{
		Self.Rotate(Vector3.forward * Time.deltaTime * Speed);
        // Height is base y plus the curve sample scaled by 0.3; adding world x and z to the time
        // puts boxes in different places out of phase.
        Self.localPosition = new Vector3(Self.localPosition.x, WaterClip.Evaluate(Time.time + (Self.position.z + Self.position.x)) * 0.3f+h+TempPos.y, Self.localPosition.z);
	}

	void OnBecameVisible()//金书可见时
	{
		// Update runs only while some camera sees the box.
		enabled = true;
	}

	void OnBecameInvisible()//金书在不可见时不起作用
	{
		enabled = false;
	}

    [ContextMenu("GetCurve")]
    void GetCurve()//设置金书的动画属性
    {
        ks = new Keyframe[5];
        for (int i = 0; i < ks.Length; i++)
        {
            // Keys at times 0, 0.25, 0.5, 0.75 and 1 get values 0, 0.5, about 0, -0.5 and about 0.
            ks[i] = new Keyframe(i * 0.25f, Mathf.Sin(Mathf.PI / 2 * i) * 0.5f);
        }
        WaterClip = new AnimationCurve(ks);
        WaterClip.preWrapMode = WrapMode.PingPong;
        WaterClip.postWrapMode = WrapMode.PingPong;
        // Drops the middle key at time 0.5.
        WaterClip.RemoveKey(2);
    }
    //起始属性
    Keyframe[] ks;
    public Vector3 startUpPos;

	void OnTriggerEnter(Collider player)//触发添加金书并更新界面，播放动画
	{

		ItemDropMgr.AddBox();
		if (LTUIManager.instance != null){
			LTUIManager.instance.CallPanelFunction("GameRunPanel", "PlayBoxAni", null);
		}
        gameObject.SetActiveRecursively(false);
        RowingControl.instance.playerFlags.runScore += 100f;
	}

}
