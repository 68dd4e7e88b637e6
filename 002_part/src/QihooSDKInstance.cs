using UnityEngine;

public class QihooSDKInstance : SDKInstance {
}
