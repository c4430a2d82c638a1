using UnityEngine;

/// <summary>
/// Result screen of a lost or endless run; the flags are set before it shows and choose which lines
/// it shows.
/// </summary>
public class UIGameFailed : UIBase
{
    public UIGameFailedGetter uiGetter;
    public static UIGameFailed instance;
    public bool isShowDistance, isShowRecord, isNewRecord;

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    protected override void internalCreateUI()
    {
        GameObject ui = creator.createUI(transform, prefabName);
        if (ui != null)
        {
            uiGetter = ui.GetComponent<UIGameFailedGetter>();
        }
    }

    public override void showImp()
    {
        base.showImp();
        // The layout is activated as a whole, so the lines the flags leave out are turned off after.
        uiGetter.txtDistance.gameObject.active = isShowDistance;
        uiGetter.txtRecord.gameObject.active = isShowRecord;
        uiGetter.ojNewRecord.active = isShowRecord && isNewRecord;
    }

    public void refreshRocordDistance(int distance, int record)
    {
        uiGetter.txtRecord.text = distance + "m  Record: " + record + "m";
    }

    public void refreshResultStat(int distance, int killed, int money, int healthBags, int handGrenades, int landmines)
    {
        uiGetter.txtDistance.text = "Distance: " + distance + "m";
        uiGetter.txtStat.text = distance + "m\n" + killed + "\n" + money + "\n" + healthBags + "\n" + handGrenades + "\n" + landmines;
    }
}
