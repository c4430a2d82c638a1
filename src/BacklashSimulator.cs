using UnityEngine;

public class BacklashSimulator
