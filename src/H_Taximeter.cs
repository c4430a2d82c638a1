using UnityEngine;

public class H_Taximeter : MonoInstance<H_Taximeter> { public float distance; }
