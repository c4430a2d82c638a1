using UnityEngine;

public class UIGameCompleteGetter : MonoBehaviour { public MyButton btRetry, btNext, btLottery; }
