using System.Collections;
using UnityEngine;

// Loads the game scene's listed resources, one a frame, and reports the share loaded.
public class AssetManager : MonoBehaviour {
	public static AssetManager instance;
	public string[] assetPaths;
	public float loadedAssetPercent;

	void Awake() {
		instance = this;
	}

	void Start() {
		StartCoroutine("LoadAssets");
	}

	IEnumerator LoadAssets() {
		for (int i = 0; i < assetPaths.Length; i++) {
			Resources.Load(assetPaths[i], typeof(Object));
			loadedAssetPercent = (i + 1f) / assetPaths.Length;
			yield return null;
		}
		loadedAssetPercent = 1;
	}
}
