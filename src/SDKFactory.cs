/*
 * Maps an SDKType to its SDKInstance subclass.
 */
using UnityEngine;

public class SDKFactory {
    public SDKInstance CreateSDKInstance(SDKType type)
    {
        switch (type)
        {
            case SDKType.Qihoo:
                return new QihooSDKInstance();
            case SDKType.Baidu:
                return new BaiduSDKInstance();
            case SDKType.WanDouJia:
                return new WandoujiaSDKInstance();
            // Any unlisted type gets a plain SDKInstance, so callers never receive null.
            default:
                return new SDKInstance();
        }
    }
}
