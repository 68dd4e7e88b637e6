// Stand-in for the Qihoo platform's SDK (not the real one, which is outside code not available here): the
// base's logging stands in for it.
using UnityEngine;

public class QihooSDKInstance : SDKInstance {
}
