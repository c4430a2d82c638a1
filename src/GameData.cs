/*
 * Keeps the player's saved state in static fields and moves it to and from PlayerPrefs.
 * loadAllData first resets progress to the defaults, then overwrites each value that has a stored
 * key, so a fresh install or a missing key keeps the default. saveAllData writes every field back
 * and flushes. Scalars go under their own int or float keys. The bought lists, the used free spins
 * and GameController's three upgrade-level tables go as comma separated strings that toString
 * builds and the two load overloads parse back into the same arrays. Settings are read with their
 * own defaults and are not touched by a reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved player data: progress (coins, items, upgrade levels, selection, career) and settings,
/// read from PlayerPrefs on first use.
/// </summary>
public static class GameData
{
    public static int money;
    public static int healthBags;
    public static int handGrenades;
    public static int landmines;
    public static int endless_H_max_distance;
    public static int unlockedMission;
    public static int careerLevel;
    public static bool hasPassHighwayTutorial;
    public static bool[] boughtCarList = new bool[5];
    public static bool[] boughtGunList = new bool[5];
    public static bool[] boughtRocketList = new bool[5];
    //每个关卡是否已经给过免费抽奖，按关卡号索引
    public static bool[] freeLotteryUsedList = new bool[GameController.MISSION_COUNT + 1];

    //设置
    public static bool isSoundOn;
    public static bool isMusicOn;
    public static float soundVolume;
    public static float musicVolume;
    public static float sensitivity;//0-1
    public static bool isGravityCtrl;//重力感应控制

    /// <summary>
    /// Runs loadAllData before the first use of a GameData member, so the fields hold saved values
    /// from the start.
    /// </summary>
    static GameData()
    {
        loadAllData();
    }

    /// <summary>
    /// Progress a new player starts with: 1000 coins, 3 health bags, mission 1, the first car, gun
    /// and rocket, every level 0.
    /// </summary>
    static void setDefaultProgress()
    {
        money = 1000;
        healthBags = 3;
        handGrenades = 0;
        landmines = 0;
        endless_H_max_distance = 0;
        unlockedMission = 1;
        careerLevel = 1;
        hasPassHighwayTutorial = false;
        // Cleared rather than reallocated, so the array objects that GameController and the
        // screens hold stay the same ones.
        foreach (bool[] list in new bool[][] { boughtCarList, boughtGunList, boughtRocketList, freeLotteryUsedList })
        {
            Array.Clear(list, 0, list.Length);
        }
        boughtCarList[0] = boughtGunList[0] = boughtRocketList[0] = true;
        foreach (int[,] table in new int[][,] { GameController.carLevelList, GameController.gunLevelList, GameController.rocketLevelList })
        {
            // Array.Clear with table.Length zeroes every cell of a 2D table, for example all 15 of
            // carLevelList.
            Array.Clear(table, 0, table.Length);
        }
        GameController.carType = GameController.gunType = GameController.rocketType = 0;
    }

    /// <summary>
    /// Arrays are filled in place, so screens holding them see the loaded values.
    /// </summary>
    public static void loadAllData()
    {
        // Defaults come first: each Get below falls back to the value just set, and array entries
        // without saved data keep it.
        setDefaultProgress();
        money = PlayerPrefs.GetInt("money", money);
        healthBags = PlayerPrefs.GetInt("healthBags", healthBags);
        handGrenades = PlayerPrefs.GetInt("handGrenades", handGrenades);
        landmines = PlayerPrefs.GetInt("landmines", landmines);
        endless_H_max_distance = PlayerPrefs.GetInt("endless_H_max_distance", endless_H_max_distance);
        unlockedMission = PlayerPrefs.GetInt("unlockedMission", unlockedMission);
        careerLevel = PlayerPrefs.GetInt("careerLevel", careerLevel);
        // Bools are stored as 1 or 0; any other stored int reads as false.
        hasPassHighwayTutorial = PlayerPrefs.GetInt("hasPassHighwayTutorial", 0) == 1;
        GameController.carType = PlayerPrefs.GetInt("carType", 0);
        GameController.gunType = PlayerPrefs.GetInt("gunType", 0);
        GameController.rocketType = PlayerPrefs.GetInt("rocketType", 0);
        load("boughtCarList", boughtCarList);
        load("boughtGunList", boughtGunList);
        load("boughtRocketList", boughtRocketList);
        load("freeLotteryUsedList", freeLotteryUsedList);
        load("carLevelList", GameController.carLevelList);
        load("gunLevelList", GameController.gunLevelList);
        load("rocketLevelList", GameController.rocketLevelList);

        // When nothing is stored, the settings fall back to sound and music on, full volume,
        // middle sensitivity and gravity control off.
        isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1) == 1;
        isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1) == 1;
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
        sensitivity = PlayerPrefs.GetFloat("sensitivity", 0.5f);
        isGravityCtrl = PlayerPrefs.GetInt("isGravityCtrl", 0) == 1;
    }

    public static void saveAllData()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("healthBags", healthBags);
        PlayerPrefs.SetInt("handGrenades", handGrenades);
        PlayerPrefs.SetInt("landmines", landmines);
        PlayerPrefs.SetInt("endless_H_max_distance", endless_H_max_distance);
        PlayerPrefs.SetInt("unlockedMission", unlockedMission);
        PlayerPrefs.SetInt("careerLevel", careerLevel);
        PlayerPrefs.SetInt("hasPassHighwayTutorial", hasPassHighwayTutorial ? 1 : 0);
        PlayerPrefs.SetInt("carType", GameController.carType);
        PlayerPrefs.SetInt("gunType", GameController.gunType);
        PlayerPrefs.SetInt("rocketType", GameController.rocketType);
        PlayerPrefs.SetString("boughtCarList", toString(boughtCarList));
        PlayerPrefs.SetString("boughtGunList", toString(boughtGunList));
        PlayerPrefs.SetString("boughtRocketList", toString(boughtRocketList));
        PlayerPrefs.SetString("freeLotteryUsedList", toString(freeLotteryUsedList));
        PlayerPrefs.SetString("carLevelList", toString(GameController.carLevelList));
        PlayerPrefs.SetString("gunLevelList", toString(GameController.gunLevelList));
        PlayerPrefs.SetString("rocketLevelList", toString(GameController.rocketLevelList));

        PlayerPrefs.SetInt("isSoundOn", isSoundOn ? 1 : 0);
        PlayerPrefs.SetInt("isMusicOn", isMusicOn ? 1 : 0);
        PlayerPrefs.SetFloat("soundVolume", soundVolume);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("sensitivity", sensitivity);
        PlayerPrefs.SetInt("isGravityCtrl", isGravityCtrl ? 1 : 0);
        // Save writes the changed keys out at once rather than waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The settings' reset button: progress goes back to the defaults and is saved; settings stay.
    /// </summary>
    public static void resetAllData()
    {
        setDefaultProgress();
        saveAllData();
    }

    // A bool[] or int[,] as comma separated numbers, row by row.
    static string toString(IEnumerable values)
    {
        List<string> list = new List<string>();
        foreach (object v in values)
        {
            // A bool becomes 1 or 0 and anything else its ToString; an int[,] enumerates row by
            // row, so carLevelList gives 15 numbers.
            list.Add(v is bool ? ((bool)v ? "1" : "0") : v.ToString());
        }
        return string.Join(",", list.ToArray());
    }

    static int[] readInts(string key)
    {
        string str = PlayerPrefs.GetString(key, "");
        // An absent or empty key gives no values, so the target keeps its defaults; text that is
        // not integers makes int.Parse throw.
        return str.Length == 0 ? new int[0] : Array.ConvertAll(str.Split(','), int.Parse);
    }

    static void load(string key, bool[] list)
    {
        int[] values = readInts(key);
        // Copies only as many entries as both sides have: a shorter saved list leaves the rest at
        // default, and extra saved values are ignored.
        for (int i = 0; i < values.Length && i < list.Length; i++)
        {
            list[i] = values[i] != 0;
        }
    }

    static void load(string key, int[,] table)
    {
        int[] values = readInts(key);
        int columns = table.GetLength(1);
        for (int i = 0; i < values.Length && i < table.Length; i++)
        {
            // Maps the flat index to row and column: with 3 columns, value 7 lands in row 2,
            // column 1.
            table[i / columns, i % columns] = values[i];
        }
    }
}
