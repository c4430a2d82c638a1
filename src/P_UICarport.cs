/*
 * Main carport screen. internalCreateUI builds the screen from its prefab and caches the getter
 * holding its buttons and badges. show tells the tutorial the player may start and refreshes the
 * badges counting buyable cars, guns and rockets. Each upgrade button sets the upgrade screen's
 * type, switches the state controller to the matching switcher with its feature view, then changes
 * to the upgrade screen; the play button loads the next scene.
 */
using UnityEngine;

public class P_UICarport : UIBase 
{
    public new P_UICarportGetter uiGetter;

    public static P_UICarport instance;
    protected void Awake() 
	{
		// A second instance only logs a warning; the existing singleton is kept.
		if (instance != null && instance != this) 
		{
			Debug.LogWarning(instance.name + " instance should be singleton!");
			return;
		}
		instance = this;
	}

	protected void OnDestroy()
	{
		// Only the registered instance clears the static reference.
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
        GameObject uiGo = creator.createUI(transform, prefabName);
        if (uiGo != null)
        {
            uiGetter = uiGo.GetComponent<P_UICarportGetter>();
        }
    }

    public override void show()
    {
        base.show();
        MonoInstance<TutorialController>.instance.onCarportCanPlay();
        refreshCanBuy();
    }

    public override void onButtonClick(MyButton bt)
    {
        base.onButtonClick(bt);
        if (bt == uiGetter.btPlay)
        {
            GameController.loadNextScene();
        }
        else if (bt == uiGetter.btUpgradeCar)
        {
            P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.CAR);

            MonoInstance<P_GameStateController>.instance.setSwitchType(0);
            MonoInstance<P_GameStateController>.instance.showCurrentFeature();

            MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);
        }
        else if (bt == uiGetter.btUpgradeGun)
        {
            P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.GUN);

            MonoInstance<P_GameStateController>.instance.setSwitchType(1);
            MonoInstance<P_GameStateController>.instance.showCurrentFeature();

            MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);

        }
        else if (bt == uiGetter.btUpgradeRocket)
        {
            P_UIUpgrade.instance.setUpgradeType(P_UIUpgrade.UIUpgradeType.ROCKET);

            MonoInstance<P_GameStateController>.instance.setSwitchType(2);
            MonoInstance<P_GameStateController>.instance.showCurrentFeature();

            MonoInstance<UISwitcher>.instance.changeUI(P_UIUpgrade.instance);
        }
    }

    void refreshCanBuy()
    {
        int canBuyCount = getCanBuyNum(GameData.boughtCarList, GameController.carMissionLockList, GameData.unlockedMission);
        // A zero count hides the badge instead of showing 0.
        if (canBuyCount > 0)
            uiGetter.txtCanBuyNum_Car.text = canBuyCount.ToString();
        else
            uiGetter.ojCanBuyNum_Car.SetActiveRecursively(false);

        canBuyCount = getCanBuyNum(GameData.boughtGunList, GameController.gunMissionLockList, GameData.unlockedMission);
        if (canBuyCount > 0)
            uiGetter.txtCanBuyNum_Gun.text = canBuyCount.ToString();
        else
            uiGetter.ojCanBuyNum_Gun.SetActiveRecursively(false);

        canBuyCount = getCanBuyNum(GameData.boughtRocketList, GameController.rocketMissionLockList, GameData.unlockedMission);
        if (canBuyCount > 0)
            uiGetter.txtCanBuyNum_Rocket.text = canBuyCount.ToString();
        else
            uiGetter.ojCanBuyNum_Rocket.SetActiveRecursively(false);
    }

    /// <summary>
    /// Counts items not yet bought whose mission lock plus one is at most the unlocked mission.
    /// Locks {0, 2, 4}, bought {true, false, false} and unlocked 3 give 1: item 0 is owned, item 1
    /// qualifies as 3 ≤ 3, item 2 needs 5. missionLockList must be at least as long as boughtList.
    /// </summary>
    static int getCanBuyNum(  bool[] boughtList,  int[] missionLockList, int currentUnlockMission)
    {
        int canBuyCount = 0;
        for (int i = 0; i < boughtList.Length; i++)
        {
            if (!boughtList[i] && missionLockList[i] + 1 <= currentUnlockMission)
            {
                canBuyCount++;
            }
        }
        return canBuyCount;
    }
}
