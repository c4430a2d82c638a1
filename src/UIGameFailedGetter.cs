using UnityEngine;

/// <summary>
/// Scene references for the failed screen: the distance (career) or record (endless) line, the
/// new-record mark and the run's stats.
/// </summary>
public class UIGameFailedGetter : MonoBehaviour
{
    public MyButton btExit, btContinue, btRestart;
    public GUIText txtDistance, txtRecord, txtStat;
    public GameObject ojNewRecord;
}
