using UnityEngine;

public static class MathHelper
