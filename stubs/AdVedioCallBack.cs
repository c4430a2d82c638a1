// Stand-in for the ad SDK's video callback bridge: no video completes here, so the completion
// callback is never called.
using System;

public class AdVedioCallBack
{
    public static AdVedioCallBack Instance = new AdVedioCallBack();

    public void SetCallback(Action<string> onCompleted)
    {
        // No video completes in the stand-in, so the callback is not kept.
    }
}
