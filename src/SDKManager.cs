/*
 * Publishes itself as the shared instance in Awake, then builds and initialises the SDK for type
 * in Start.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour {
    public static SDKManager instance;
	public SDKInstance sdkInstance;
    public SDKType type;
	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
	void Start () 
	{
		SDKFactory factory = new SDKFactory();
		sdkInstance = factory.CreateSDKInstance(type);
		sdkInstance.Init();
	}
	
}
