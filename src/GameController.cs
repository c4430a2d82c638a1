using UnityEngine;

public static class GameController
