using UnityEngine;

public class MyCurve
