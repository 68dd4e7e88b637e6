using UnityEngine;

// Shows the eye and mouth textures chosen by EyeID and MouthID on the face's renderers.
public class HumanFace : MonoBehaviour {
	public Texture[] Eye;
	public Texture[] Mouth;
	public int EyeID;
	public int MouthID;
	public Renderer eyeRenderer;
	public Renderer mouthRenderer;

	void LateUpdate () {
		eyeRenderer.material.mainTexture = Eye[EyeID];
		mouthRenderer.material.mainTexture = Mouth[MouthID];
	}
}
