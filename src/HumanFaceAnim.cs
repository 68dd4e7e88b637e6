using UnityEngine;

// The role's greeting, played on its animation.
public class HumanFaceAnim : MonoBehaviour {
	public AnimationClip hello;

	public void PlayHello() {
		animation.Play(hello.name);
	}
}
