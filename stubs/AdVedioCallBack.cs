using System;
using UnityEngine;

public class AdVedioCallBack { public static AdVedioCallBack Instance; public void SetCallback(Action<string> onCompleted) { } }
