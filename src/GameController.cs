using System;
using UnityEngine;

/// <summary>
/// Game-wide switches, the current selection, the item tables of the 5 cars, guns and rockets, the
/// career progress and the scene loads.
/// </summary>
public static class GameController
{
    public static bool isPropertyGetFromDataStore = true;//从数据表读取属性
    public static bool isLog = false;
    public static bool isLogWarning = true;
    public static bool isUnityAds = false;
    public static bool isDirectToOver = false;
    public static bool isDirectToOver_Win = false;
    public static bool willAutoShowLimitedTimeOffer = false;
    public static bool willAutoShowRateDialog = false;

    //当前选择的车、枪、火箭，从0开始
    public static int carType;
    public static int gunType;
    public static int rocketType;
    public static int gameOverCount;

    /// <summary>
    /// Career missions are 1..MISSION_COUNT; the last one is the final mission.
    /// </summary>
    public const int MISSION_COUNT = 10;

    public static Action<int> onBuyMoney;

    // Prices, the extra for unlocking early, the mission (from 0) that unlocks each item and names.
    // The first item of each kind is owned from the start.
    public static int[] carPriceList = { 0, 1500, 4000, 9000, 20000 };
    public static int[] carPriceList_LockedExtra = { 0, 500, 1000, 2000, 4000 };
    public static int[] carMissionLockList = { -1, 0, 2, 4, 6 };
    public static string[] carNameList = { "Pickup", "Jeep", "Hummer", "Armored Truck", "Battle Bus" };

    public static int[] gunPriceList = { 0, 800, 2500, 6000, 15000 };
    public static int[] gunPriceList_LockedExtra = { 0, 300, 800, 1500, 3000 };
    public static int[] gunMissionLockList = { -1, 0, 1, 3, 5 };
    public static string[] gunNameList = { "Pistol", "Uzi", "M16", "Minigun", "Laser Gun" };

    public static int[] rocketPriceList = { 0, 1200, 3000, 7000, 16000 };
    public static int[] rocketPriceList_LockedExtra = { 0, 400, 1000, 2000, 3500 };
    public static int[] rocketMissionLockList = { -1, 1, 2, 4, 7 };
    public static string[] rocketNameList = { "RPG", "Stinger", "Cluster Rocket", "Napalm Rocket", "Nuke" };
    public static int[] rocketPowerStars = { 1, 2, 3, 4, 5 };
    public static int[] rocketRangeStars = { 2, 2, 3, 4, 5 };

    /// <summary>
    /// Upgrade levels 0..5, [item, property]. Car: Durability, Gravity, Alerter. Weapon: Ammo Cap.,
    /// Mag.Size, Power, Dmg.Radius, Atk.Range, Fire Rate, Accuracy, Ctrl.Time.
    /// </summary>
    public static int[,] carLevelList = new int[5, 3];
    public static int[,] gunLevelList = new int[5, 8];
    public static int[,] rocketLevelList = new int[5, 8];

    // [item, current level, property]: the price doubles, triples... with the level being left.
    public static int[,,] carUpgradePriceList = genUpgradePriceList(new int[] { 200, 300, 450, 600, 800 }, 3);
    public static int[,,] gunUpgradePriceList = genUpgradePriceList(new int[] { 100, 200, 300, 450, 600 }, 8);
    public static int[,,] rocketUpgradePriceList = genUpgradePriceList(new int[] { 150, 250, 350, 500, 700 }, 8);

    // Level-0 weapon stats, columns as the level lists; a weapon has exactly the four properties
    // the upgrade screen has rows for, the others stay 0. rate is seconds between shots.
    private static float[,] gunBaseList = {
        { 200, 20, 10, 0, 0, 0.2f, 0, 0 },
        { 240, 25, 14, 0, 0, 0.18f, 0, 0 },
        { 300, 30, 18, 0, 0, 0.15f, 0, 0 },
        { 360, 40, 25, 0, 0, 0.12f, 0, 0 },
        { 450, 50, 35, 0, 0, 0.1f, 0, 0 } };
    private static float[,] rocketBaseList = {
        { 10, 0, 100, 3, 40, 0, 0, 0 },
        { 12, 0, 150, 4, 45, 0, 0, 0 },
        { 15, 0, 200, 5, 50, 0, 0, 0 },
        { 18, 0, 280, 6, 55, 0, 0, 0 },
        { 20, 0, 400, 8, 60, 0, 0, 0 } };
    // Growth per level as a part of the level-0 value; the fire rate gets shorter.
    private static float[] weaponGrowthList = { 0.2f, 0.2f, 0.15f, 0.1f, 0.1f, -0.08f, 0.05f, 0.1f };

    static GameController()
    {
        // The saved selection and levels must be in place whichever of the two classes is used first.
        GameData.loadAllData();
    }

    static int[,,] genUpgradePriceList(int[] basePriceList, int propertyCount)
    {
        int[,,] list = new int[basePriceList.Length, 5, propertyCount];
        for (int i = 0; i < basePriceList.Length; i++)
            for (int level = 0; level < 5; level++)
                for (int p = 0; p < propertyCount; p++)
                    list[i, level, p] = basePriceList[i] * (level + 1);
        return list;
    }

    public static WeaponProperty getGunProperty(int gunIndex)
    {
        return getWeaponProperty(gunBaseList, gunLevelList, gunIndex);
    }

    public static WeaponProperty getRocketProperty(int rocketIndex)
    {
        return getWeaponProperty(rocketBaseList, rocketLevelList, rocketIndex);
    }

    public static WeaponProperty getCurrentGunProperty()
    {
        return getGunProperty(gunType);
    }

    static WeaponProperty getWeaponProperty(float[,] baseList, int[,] levelList, int index)
    {
        float[] v = new float[8];
        for (int i = 0; i < 8; i++)
        {
            v[i] = baseList[index, i] * (1f + weaponGrowthList[i] * levelList[index, i]);
        }
        return new WeaponProperty { amounts = v[0], magazineSize = v[1], damage = v[2], damgeRadius = v[3],
            attackRange = v[4], rate = v[5], accuracy = v[6], controlTime = v[7] };
    }

    //---begin career
    /// <summary>
    /// The mission to play next, 1..MISSION_COUNT; a win moves it on, but never past the final one.
    /// </summary>
    public static int getCareerLevel()
    {
        return GameData.careerLevel;
    }

    public static void setCareerLevel(int level)
    {
        GameData.careerLevel = Mathf.Clamp(level, 1, MISSION_COUNT);
    }

    /// <summary>
    /// The mission the last won run played; the result screen's Retry and free spin refer to it.
    /// </summary>
    public static int playedMission = 1;

    /// <summary>
    /// A won run: the career moves on and the next mission is unlocked.
    /// </summary>
    public static void winMission()
    {
        playedMission = GameData.careerLevel;
        setCareerLevel(playedMission + 1);
        GameData.unlockedMission = Mathf.Max(GameData.unlockedMission, GameData.careerLevel);
    }

    public static bool isFinnalMission()
    {
        return playedMission >= MISSION_COUNT;
    }

    public static int getUnlockedMission()
    {
        return GameData.unlockedMission;
    }

    /// <summary>
    /// Whether the mission just played has had its free lottery spin; asking when it has not counts
    /// as giving it, since the only caller grants the spin right after.
    /// </summary>
    public static bool hasCurrentMissionFreeLottery()
    {
        bool hasFree = GameData.freeLotteryUsedList[playedMission];
        GameData.freeLotteryUsedList[playedMission] = true;
        return hasFree;
    }

    /// <summary>
    /// Names the items that the mission just unlocked, empty when none.
    /// </summary>
    public static string endGameUnlockHint
    {
        get
        {
            string hint = getUnlockNames(carMissionLockList, carNameList) + getUnlockNames(gunMissionLockList, gunNameList)
                + getUnlockNames(rocketMissionLockList, rocketNameList);
            return hint.Length > 0 ? "Unlocked:" + hint.TrimEnd(',') : "";
        }
    }

    static string getUnlockNames(int[] missionLockList, string[] nameList)
    {
        string names = "";
        for (int i = 0; i < missionLockList.Length; i++)
        {
            if (missionLockList[i] + 1 == GameData.unlockedMission)
            {
                names += " " + nameList[i] + ",";
            }
        }
        return names;
    }
    //---end career

    //---begin scenes
    public static void loadMenuScene()
    {
        MonoInstance<UISwitcher>.instance.loadScene(0);
    }

    public static void loadCarportScene()
    {
        MonoInstance<UISwitcher>.instance.loadScene(1);
    }

    public static void loadNextScene()
    {
        MonoInstance<UISwitcher>.instance.loadScene(Application.loadedLevel + 1);
    }
    //---end scenes

    //---begin billing
    /// <summary>
    /// Asks the platform billing to buy coin pack packIndex; a paid purchase comes back through
    /// onBuyMoneyPaid.
    /// </summary>
    public static void buyMoney(int packIndex)
    {
        Platform.buyCoins(packIndex);
    }

    public static void onBuyMoneyPaid(int packIndex)
    {
        int coins = Platform.COINS_ADD[packIndex];
        // The listening scene credits the coins itself and shows them; elsewhere the store shows them.
        if (onBuyMoney != null)
        {
            onBuyMoney(coins);
        }
        else
        {
            GameData.money += coins;
            UIStore.instance.refreshMoney(GameData.money);
        }
        GameData.saveAllData();
    }
    //---end billing
}
