using UnityEngine;

/// <summary>
/// The role's greeting, played on its animation.
/// </summary>
public class HumanFaceAnim : MonoBehaviour {
	public AnimationClip hello;

	public void PlayHello() {
		animation.Play(hello.name);
	}
}
