using UnityEngine;

/// <summary>
/// Lottery screen: drives the wheel (RotateTable), which turns only while the player has a spin,
/// and pays the prize of the notch it stops on.
/// </summary>
public class UILottery : UIBase
{
    public UILotteryGetter uiGetter;
    /// <summary>
    /// Spins the player has left; freeRotate grants one and each spin that starts uses one.
    /// </summary>
    public int rotateCount;

    /// <summary>
    /// Prize of notch i (at i * 9 degrees) is row i % 8: money, health bags, hand grenades,
    /// landmines.
    /// </summary>
    public static int[,] prizeTable = {
        { 100, 0, 0, 0 }, { 0, 1, 0, 0 }, { 200, 0, 0, 0 }, { 0, 0, 1, 0 },
        { 500, 0, 0, 0 }, { 0, 0, 0, 1 }, { 50, 0, 0, 0 }, { 1000, 0, 0, 0 }
    };

    public static UILottery instance;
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
            uiGetter = ui.GetComponent<UILotteryGetter>();
            RotateTable table = uiGetter.rotateTable;
            // The wheel's curves are scene data the prefab file cannot hold. The spin time grows
            // linearly with the flick speed, and the wheel slows evenly: the angle left is the
            // square of the time left.
            table.curveSpeedTime = AnimationCurve.Linear(0, 0, 1, 1);
            table.curveTimeAngle = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2));
            table.rotateStartEvent = onRotateStart;
            table.rotateEndEvent = onRotateEnd;
        }
    }

    public void freeRotate()
    {
        rotateCount++;
    }

    public override void showImp()
    {
        base.showImp();
        uiGetter.rotateTable.setEnabled(rotateCount > 0);
    }

    void Update()
    {
        // The wheel has no Update of its own; it turns while this screen is the current one.
        uiGetter.rotateTable.update();
    }

    void onRotateStart(float angle)
    {
        rotateCount--;
        MonoInstance<AudioController>.instance.audioRotateTable.Play();
    }

    void onRotateEnd(float angle)
    {
        MonoInstance<AudioController>.instance.audioRotateTable.Stop();
        // The wheel stops on a notch; 40 is a multiple of 8, so notch % 8 is angle / 9 % 8.
        int row = Mathf.RoundToInt(angle / 9) % 8;
        GameData.money += prizeTable[row, 0];
        GameData.healthBags += prizeTable[row, 1];
        GameData.handGrenades += prizeTable[row, 2];
        GameData.landmines += prizeTable[row, 3];
        GameData.saveAllData();
        uiGetter.rotateTable.setEnabled(rotateCount > 0);
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == uiGetter.btBack)
        {
            MonoInstance<UISwitcher>.instance.backToLastUI();
        }
    }
}
