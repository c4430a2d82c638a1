// Stand-in for the ad SDK's video callback bridge: it keeps the completion callback but never calls
// it, since no video completes here.
using System;

public class AdVedioCallBack
{
    public static AdVedioCallBack Instance = new AdVedioCallBack();

    public Action<string> callback;

    public void SetCallback(Action<string> onCompleted)
    {
        callback = onCompleted;
    }
}
