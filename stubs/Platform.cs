using UnityEngine;

public class Platform
