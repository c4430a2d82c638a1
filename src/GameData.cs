using UnityEngine;

public static class GameData
