using UnityEngine;

// Playback settings for one animation clip, set in the inspector.
[System.Serializable]
public class animValue {
	public float speed = 1;
	public WrapMode wrapMode = WrapMode.Loop;
}
