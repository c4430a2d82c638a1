using UnityEngine;

public static class OthersPropertyData
